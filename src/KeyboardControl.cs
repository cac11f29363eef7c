/*
 * Turns key presses into cube moves each frame. Digits 1–6 rotate the whole cube about the XY, YZ
 * and ZX planes, with odd digits clockwise and even digits counterclockwise. U, D, L, R, F and B
 * turn the matching face, while X, Y and Z turn the middle slices on YZ, ZX and XY. Face and slice
 * turns are clockwise unless Shift is held.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;


public class KeyboardControl : MonoBehaviour
{
    [SerializeField]
    private Cube cube;

    private void Update()
    {
        // Use number keys to rotate the whole cube
        if (Keyboard.current.digit1Key.isPressed)
        {
            // Digits use `isPressed`, so holding one keeps requesting turns. `Cube` ignores them
            // while a turn animates, so the cube spins repeatedly while the key is held. A held
            // digit also blocks all letter keys that frame.
            cube.RotateCube(Plane.XY, true);
        }
        else if (Keyboard.current.digit2Key.isPressed)
        {
            cube.RotateCube(Plane.XY, false);
        }
        else if (Keyboard.current.digit3Key.isPressed)
        {
            cube.RotateCube(Plane.YZ, true);
        }
        else if (Keyboard.current.digit4Key.isPressed)
        {
            cube.RotateCube(Plane.YZ, false);
        }
        else if (Keyboard.current.digit5Key.isPressed)
        {
            cube.RotateCube(Plane.ZX, true);
        }
        else if (Keyboard.current.digit6Key.isPressed)
        {
            cube.RotateCube(Plane.ZX, false);
        }
        else
        {
            // The null checks make the first matching key win, so if several letters go down in
            // one frame, the earliest in this list is used.
            IRotate toRotate = null;

            // Find actual key
            if (toRotate == null) toRotate = FindFaceFromKey(Keyboard.current.uKey, cube.FaceDictionary[Vector3Int.up]);
            if (toRotate == null) toRotate = FindFaceFromKey(Keyboard.current.dKey, cube.FaceDictionary[Vector3Int.down]);
            if (toRotate == null) toRotate = FindFaceFromKey(Keyboard.current.lKey, cube.FaceDictionary[Vector3Int.left]);
            if (toRotate == null) toRotate = FindFaceFromKey(Keyboard.current.rKey, cube.FaceDictionary[Vector3Int.right]);
            if (toRotate == null) toRotate = FindFaceFromKey(Keyboard.current.fKey, cube.FaceDictionary[Vector3Int.forward]);
            if (toRotate == null) toRotate = FindFaceFromKey(Keyboard.current.bKey, cube.FaceDictionary[Vector3Int.back]);
            // Each middle slice is looked up by the plane perpendicular to the key's axis; for
            // example, X maps to `YZ`.
            if (toRotate == null) toRotate = FindFaceFromKey(Keyboard.current.xKey, cube.MiddleDictionary[Plane.YZ]);
            if (toRotate == null) toRotate = FindFaceFromKey(Keyboard.current.yKey, cube.MiddleDictionary[Plane.ZX]);
            if (toRotate == null) toRotate = FindFaceFromKey(Keyboard.current.zKey, cube.MiddleDictionary[Plane.XY]);

            // No turn is made when no listed key went down this frame.
            if (toRotate == null) return;

            // Call method on cube to turn
            cube.RotateFace(toRotate, !Keyboard.current.shiftKey.isPressed);
        }
    }

    /// <summary>
    /// Returns the target only on the frame the key went down, once per press, and returns null
    /// otherwise so the chain above can continue.
    /// </summary>
    private IRotate FindFaceFromKey(KeyControl key, IRotate face)
    {
        return key.wasPressedThisFrame ? face : null;
    }
}
