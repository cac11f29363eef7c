/*
 * Plays a random clip through one shot on the audio source, and can be set to never play the same
 * clip twice in a row.
 */
using System;
using UnityEngine;

public class RandomSound : MonoBehaviour {
    [SerializeField] private AudioClip[] audioClips;
    [SerializeField] private AudioSource audioSource;
    
    [SerializeField] private bool repeatsAllowed;
    private int lastSoundPlayed;

    public void Play() {
        // Without repeats, the draw has one fewer slot, and values at or above the last index move
        // up one. With 4 clips and a last index of 2, a draw of 2 becomes 3.
        var indexToPlay = UnityEngine.Random.Range(0, repeatsAllowed ? audioClips.Length : audioClips.Length - 1);
        if (!repeatsAllowed && indexToPlay >= lastSoundPlayed) {
            indexToPlay++;
        }
        
        audioSource.PlayOneShot(audioClips[indexToPlay]);
        lastSoundPlayed = indexToPlay;
    }
}
