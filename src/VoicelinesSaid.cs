using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Which voicelines have been said while the game runs. Static, so it lasts across scene loads.
/// </summary>
public static class VoicelinesSaid
{
    private static readonly HashSet<AudioClip> said = new HashSet<AudioClip>();

    public static void Said(AudioClip voiceline)
    {
        said.Add(voiceline);
    }

    public static bool HasBeenSaid(AudioClip voiceline)
    {
        return said.Contains(voiceline);
    }

    public static List<AudioClip> UnsaidVoicelines(AudioClip[] voicelines)
    {
        return voicelines.Where(voiceline => !HasBeenSaid(voiceline)).ToList();
    }

    public static void Forget(params AudioClip[] voicelines)
    {
        foreach (var voiceline in voicelines)
        {
            said.Remove(voiceline);
        }
    }
}
