/*
 * Pairs a delay with a sound clip and a separate gamepad clip.
 */
using UnityEngine;

[System.Serializable]
public struct SoundWithDelay
{
    public float Delay;
    public AudioClip Sound;
    public AudioClip SoundForGamepad;
}
