using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;


public class Cube : MonoBehaviour
{
    [SerializeField]
    private float turnTime = 1f;
    [SerializeField]
    private float undoTurnTime = 0.75f;
    [Space]
    [SerializeField]
    private float cubeGridSize = 8f / 3;

    [SerializeField]
    private Face[] faces;
    public Dictionary<Vector3Int, Face> FaceDictionary;

    [SerializeField]
    private Middle[] middles;
    public Dictionary<Plane, Middle> MiddleDictionary;

    [SerializeField]
    private UnityEvent onFaceTurn;
    [SerializeField]
    private UnityEvent onFaceUndo;
    [SerializeField]
    private UnityEvent onCubeTurn;
    [SerializeField]
    private UnityEvent onCubeUndo;

    private Stack<Action> undoStack = new Stack<Action>();

    private Sequence currentSequnce;
    /// <summary>
    /// New turns and undos are dropped while the last started sequence is still active.
    /// </summary>
    public bool IsTurning => currentSequnce.IsActive();
    /// <summary>
    /// Equals the number of face entries on the undo stack: each push adds one, each undo removes
    /// one, and clearing resets both.
    /// </summary>
    public int Moves { get; private set; }



    public void Awake()
    {
        // ToDictionary throws on a repeated key, so every face normal and every middle plane must
        // be distinct.
        FaceDictionary = faces.ToDictionary(face => face.Properties.NormalVector);
        MiddleDictionary = middles.ToDictionary(middle => middle.Plane);
    }


    // Are called by buttons, so cannot accept a non-changable normalVector and plane
    public void RotateFace(IRotate face, bool clockwise)
    {
        // A dropped call pushes no undo entry and is not counted.
        if (IsTurning)
        {
            return;
        }

        RotateFaceWithoutUndo(face, clockwise, turnTime);

        // Add to undo stack
        undoStack.Push(() =>
        {
            RotateFaceWithoutUndo(face, !clockwise, undoTurnTime);

            // Fire undo event
            onFaceUndo?.Invoke();

            // Handle moves counter
            Moves--;
        });

        // Fire turn event
        onFaceTurn?.Invoke();

        // Handle moves counter
        Moves++;
    }

    private void RotateFaceWithoutUndo(IRotate face, bool clockwise, float seconds)
    {
        // Generate and start turn sequence
        currentSequnce = DOTween.Sequence()
        .Append(clockwise
            ? face.AnimateClockwise(seconds)
            : face.AnimateCounterClockwise(seconds));
    }

    public void RotateCube(Plane plane, bool clockwise)
    {
        if (IsTurning)
        {
            return;
        }

        RotateCubeWithoutUndo(plane, clockwise, turnTime);

        // Add to undo stack
        undoStack.Push(() =>
        {
            RotateCubeWithoutUndo(plane, !clockwise, undoTurnTime);

            // Fire undo event
            onCubeUndo?.Invoke();
        });

        // Fire turn event
        onCubeTurn?.Invoke();

        // Cube is not counted in moves
    }

    /// <summary>
    /// A whole-cube turn is three joined tweens over the same seconds: the Item1 face against the
    /// middle's direction and the Item2 face with it. Only these turns snap to the grid afterwards.
    /// </summary>
    private void RotateCubeWithoutUndo(Plane plane, bool clockwise, float seconds)
    {
        // Rotate correct way
        if (clockwise)
        {
            // Generate and start turn sequence
            currentSequnce = DOTween.Sequence()
            .Append(FaceDictionary[plane.NormalVectors().Item1].AnimateCounterClockwise(seconds))
            .Join(MiddleDictionary[plane].AnimateClockwise(seconds))
            .Join(FaceDictionary[plane.NormalVectors().Item2].AnimateClockwise(seconds));
        }
        else
        {
            // Generate and start turn sequence
            currentSequnce = DOTween.Sequence()
            .Append(FaceDictionary[plane.NormalVectors().Item1].AnimateClockwise(seconds))
            .Join(MiddleDictionary[plane].AnimateCounterClockwise(seconds))
            .Join(FaceDictionary[plane.NormalVectors().Item2].AnimateCounterClockwise(seconds));
        }

        // Fower rounding errors
        currentSequnce.OnComplete(() =>
        {
            // Correct faces to grid
            SnapToGrid();
        });
    }

    // Snaps visuals (not the "tree" of sticker GameObjects) to a grid
    private void SnapToGrid()
    {
        // For each face
        foreach (var face in FaceDictionary.Values)
        {
            // For each sticker
            face.Stickers.ForEach(sticker =>
            {
                // Snap sticker to grid
                sticker.transform.SnapToLocalGrid(cubeGridSize);
            });
        }
    }

    public void Undo()
    {
        // If currently turning or there are no more moves to undo
        if (undoStack.Count == 0 || IsTurning)
        {
            return;
        }

        // Pop and invoke the top action
        undoStack.Pop().Invoke();
    }

    public void ClearUndoStackAndMoveCounter()
    {
        // Replaces the stack but does not stop a turn that is already running.
        undoStack = new Stack<Action>();

        Moves = 0;
    }

    /// <summary>
    /// Generate a CubeState from the current cube
    /// </summary>
    public CubeState GetCubeState()
    {
        // Create class instance
        CubeState state = ScriptableObject.CreateInstance<CubeState>();

        // Set positive aligned faces
        state.Right = FaceDictionary[Vector3Int.right].Stickers.ToColorGroup();
        state.Up = FaceDictionary[Vector3Int.up].Stickers.ToColorGroup();
        state.Forward = FaceDictionary[Vector3Int.forward].Stickers.ToColorGroup();

        // Set negative aligned faces
        state.Back = FaceDictionary[Vector3Int.back].Stickers.ToColorGroup(true);
        state.Left = FaceDictionary[Vector3Int.left].Stickers.ToColorGroup(true);
        state.Down = FaceDictionary[Vector3Int.down].Stickers.ToColorGroup(true);

        return state;
    }
}
