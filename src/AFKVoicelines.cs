/*
 * Plays a random clip from the not-yet-said voicelines each time `delay` seconds pass without an
 * interruption. After each attempt it schedules itself again, and `InterruptAFK` restarts the
 * countdown. A clip leaves the working list only once it has actually played.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;


public class AFKVoicelines : MonoBehaviour
{
    [SerializeField]
    private float delay = 10f;

    [SerializeField]
    private VoicelineHandler voicelineHandler;
    [SerializeField]
    private AudioClip[] voicelines;
    private List<AudioClip> voicelinesAvailable;

    [Space]
    [SerializeField]
    private UnityEvent<string> onAFKVoiceline;


    private void Awake()
    {
        // The working list is built once here from `VoicelinesSaid.UnsaidVoicelines`; nothing
        // later refills it.
        voicelinesAvailable = VoicelinesSaid.UnsaidVoicelines(voicelines);

        // Start AFK
        Invoke(nameof(PlayUnplayedVoiceline), delay);
    }

    /// <summary>
    /// `CancelInvoke` with no argument cancels every pending `Invoke` on this component before the
    /// countdown restarts.
    /// </summary>
    public void InterruptAFK()
    {
        // Stop AFK
        CancelInvoke();

        // Restart AFK
        Invoke(nameof(PlayUnplayedVoiceline), delay);
    }

    private void PlayUnplayedVoiceline()
    {
        // Invoke next in line voiceline
        if (voicelinesAvailable.Count == 0)
        {
            // With the list empty, it calls `Forget` on the full clip array and returns without
            // rescheduling, so nothing more plays until `InterruptAFK` starts a new countdown.
            VoicelinesSaid.Forget(voicelines);
            return;
        }
        AudioClip voiceline = voicelinesAvailable[Random.Range(0, voicelinesAvailable.Count)];

        // If `TrySay` refuses, the clip stays in the list and can be picked again on the next
        // tick.
        if (voicelineHandler.TrySay(voiceline))
        {
            // Clip has been said
            voicelinesAvailable.Remove(voiceline);

            onAFKVoiceline?.Invoke(voiceline.name);
        }

        // Wait to invoke the next or nothing if all played
        Invoke(nameof(PlayUnplayedVoiceline), delay);
    }
}
