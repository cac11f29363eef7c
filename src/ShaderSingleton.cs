/*
 * Keeps a single instance that survives scene loads and holds the shared UI sound clips and the
 * sticker materials. Sticker uses OfColor to pick its material.
 */
using System;
using UnityEngine;

public class ShaderSingleton : MonoBehaviour {
    public float RandomPitchMin = 0.7f;
    public float RandomPitchMax = 1.3f;

    public AudioSource SFX;
    public AudioClip Hover;
    public AudioClip Press;
    public AudioClip Release;
    
    public Material Red;
    public Material Orange;
    public Material Blue;
    public Material Green;
    public Material White;
    public Material Yellow;
    public Material None;

    public static ShaderSingleton Instance { get; private set; }
    
    private void Awake() {
        // The first instance is kept and marked to survive loads, and any later copy destroys its
        // own object.
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else {
            Destroy(gameObject);
        }
    }
    
    public void PlayHover() {
        // Pitch is randomised on the shared source before each one-shot, so each UI sound plays at
        // its own pitch.
        SFX.pitch = UnityEngine.Random.Range(RandomPitchMin, RandomPitchMax);
        SFX.PlayOneShot(Hover);
    }
    
    public void PlayPress() {
        SFX.pitch = UnityEngine.Random.Range(RandomPitchMin, RandomPitchMax);
        SFX.PlayOneShot(Press);
    }
    
    public void PlayRelease() {
        SFX.pitch = UnityEngine.Random.Range(RandomPitchMin, RandomPitchMax);
        SFX.PlayOneShot(Release);
    }

    public Material OfColor(StickerColor stickerColor) {
        // Each StickerColor maps to its material, and any value outside the enum throws.
        return stickerColor switch {
            StickerColor.None => None,
            StickerColor.White => White,
            StickerColor.Red => Red,
            StickerColor.Green => Green,
            StickerColor.Yellow => Yellow,
            StickerColor.Orange => Orange,
            StickerColor.Blue => Blue,
            _ => throw new ArgumentNullException()
        };
    }
}
