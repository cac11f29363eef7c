/*
 * Declares controller kinds, a serializable level that pairs a starting and a solved cube state,
 * and level progress statuses.
 */
using UnityEngine;
using DG.Tweening;
using System;

public enum ControllerType
{
    KeyboardMouse,
    Playstation,
    XBox,
    Switch
}

[System.Serializable]
public struct Level
{
    public CubeState StartingState;
    public CubeState SolvedState;
}

public enum LevelStatus
{
    NotAttempted,
    Attempted,
    AttemptedAndSeen,
    Completed,
    CompleteAndSeen
}
