/*
 * Turns the cube from a swipe across its stickers. While input is interacting, each frame casts a
 * ray forward from this transform against the sticker layer. On the press frame it records the hit
 * sticker, its parent face and the start point. Once the hit point is distanceBeforeTurn away from
 * the start, the swipe's dominant axis gives a direction. TurnInDirection then picks the face or
 * middle slice to turn and the way it turns, and passes them to Cube.RotateFace. Clearing the
 * target afterwards limits each press to one turn.
 */
using System;
using DG.Tweening;
using System.Linq;
using StarterAssets;
using UnityEngine;
using UnityEngine.Serialization;
using static VectorExtensionMethods;
using static PlaneExtensionMethods;

public class MouseControl : MonoBehaviour {
    /// <summary>
    /// One component of the normalized swipe must pass this value for its axis to count. At 0.8, a
    /// diagonal swipe such as (0.71, 0.71, 0) passes on no axis, and nothing turns.
    /// </summary>
    [SerializeField] [Range(1 / 3f, 1)] private float angleBeforeTurn = 0.8f;
    [SerializeField] private float distanceBeforeTurn = 1f;
    
    [SerializeField] private StarterAssetsInputs input;
    [SerializeField] private Cube cube;
    [SerializeField] private LayerMask stickerLayer;

    private const float MaxRaycastDistance = 10f;

    private Vector3 startPosition;
    private Vector3 currentPosition;
    
    private Sticker targetedSticker;
    private Face targetedFace;

    private void Update() {
        if (!input.interacting) {
            return;
        }
        
        // The return value is ignored; on a miss the hit's collider is null, which the next check
        // catches.
        Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, MaxRaycastDistance, stickerLayer);
        if (!hit.collider) {
            return;
        }
        currentPosition = hit.point;
        
        if (input.onInteract) {
            if (hit.collider.TryGetComponent(out Sticker sticker)) {
                targetedSticker = sticker;
                // Parent of sticker is the face
                targetedFace = sticker.transform.parent.GetComponent<Face>();
                // When no cube is assigned, it is found lazily on the targeted face's parent.
                if (cube == null) {
                    cube = targetedFace.transform.parent.GetComponent<Cube>();
                }

                startPosition = currentPosition;
            }
        }

        // While the cube is turning, the target is kept, so the swipe can still fire once the turn
        // finishes if it is still far enough.
        if (targetedSticker == null || targetedFace == null || cube.IsTurning) {
            return;
        }
        // If you move far enough away from a sticker, that face will turn in the direction of your swipe
        if ((currentPosition - startPosition).magnitude >= distanceBeforeTurn) {
            targetedFace = targetedSticker.transform.parent.GetComponent<Face>();
            var change = (currentPosition - startPosition).normalized;
            
            // Axes are tested in the order x, y, z, so the first one past the threshold wins.
            try {
                if (change.x >= angleBeforeTurn) {
                    TurnInDirection(Vector3Int.right);
                } else if (change.x < -angleBeforeTurn) {
                    TurnInDirection(Vector3Int.left);
                } else if (change.y >= angleBeforeTurn) {
                    TurnInDirection(Vector3Int.up);
                } else if (change.y < -angleBeforeTurn) {
                    TurnInDirection(Vector3Int.down);
                } else if (change.z >= angleBeforeTurn) {
                    TurnInDirection(Vector3Int.forward);
                } else if (change.z < -angleBeforeTurn) {
                    TurnInDirection(Vector3Int.back);
                }
            }
            catch {
                // Invert the direction I moved to get the other face to turn
                targetedSticker = hit.collider.GetComponent<Sticker>();
                targetedFace = targetedSticker.transform.parent.GetComponent<Face>();
                // Swapping the endpoints negates change, and each branch below also negates its
                // vector. A swipe whose x was above the threshold therefore lands in the -left
                // branch and still turns right, but now from the sticker under the ray.
                currentPosition = startPosition;
                startPosition = hit.point;
                
                change = (currentPosition - startPosition).normalized;
                if (change.x >= angleBeforeTurn) {
                    TurnInDirection(-Vector3Int.right);
                } else if (change.x < -angleBeforeTurn) {
                    TurnInDirection(-Vector3Int.left);
                } else if (change.y >= angleBeforeTurn) {
                    TurnInDirection(-Vector3Int.up);
                } else if (change.y < -angleBeforeTurn) {
                    TurnInDirection(-Vector3Int.down);
                } else if (change.z >= angleBeforeTurn) {
                    TurnInDirection(-Vector3Int.forward);
                } else if (change.z < -angleBeforeTurn) {
                    TurnInDirection(-Vector3Int.back);
                }
            }
        }
    }

    private void TurnInDirection(Vector3Int direction) {
        if (!direction.IsBasicVector()) {
            Debug.LogWarning("Caught");
            return;
        }
        // Each of the three terms flips the turn direction when true: the face's own parity, the
        // face's rotated plane matching the plane normal to the direction, and the direction's
        // parity being -1.
        var parity = targetedFace.Properties.ParityAsBool ^ (targetedFace.Properties.Plane.Rotated() == direction.NormalPlane()) ^ (direction.GetParity() == -1);
        
        // Could be left, right, up or down. 
        var localPosition = targetedFace.Stickers.LocalPositionOf(targetedSticker);
        var planeThatTurnsInDirection = targetedFace.Properties.Plane.PlaneThatTurnsInDirection(direction);
        // The face vectors of all faces that share a border with the targeted face
        var neighbouringFaceVectors = targetedFace.Properties.Plane.LocalToGlobalVectors(localPosition.BasicVectorComponents());

        IRotate rotationFace;
        // Corners
        if (localPosition == Vector2Int.zero || FaceThatTurnsInDirection(planeThatTurnsInDirection, neighbouringFaceVectors) == null) {
            rotationFace = cube.MiddleDictionary[planeThatTurnsInDirection];
        }
        else {
            rotationFace = FaceThatTurnsInDirection(planeThatTurnsInDirection, neighbouringFaceVectors);
            // A face with false parity flips the direction once more.
            parity ^= !((Face)rotationFace).Properties.ParityAsBool;
        }

        cube.RotateFace(rotationFace, parity);
        // Clearing both fields means the next turn needs a fresh press.
        targetedSticker = null;
        targetedFace = null;
    }

    private Face FaceThatTurnsInDirection(Plane planeThatTurnsInDirection, Vector3Int[] neighbouringFaceVectors) {
        // Each neighbour vector is looked up in FaceDictionary, and the first face in the turning
        // plane is returned. If none matches, the result is null.
        return neighbouringFaceVectors.Select(vector => cube.FaceDictionary[vector]).Where(face => face.Properties.Plane == planeThatTurnsInDirection).FirstOrDefault();
    }
}
