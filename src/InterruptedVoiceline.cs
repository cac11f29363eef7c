/*
 * Plays a list of clips through the handler's priority path, first cutting off current speech and
 * the given sequence, but only while the handler is in priority-only mode.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class InterruptedVoiceline : MonoBehaviour
{
    [SerializeField]
    private VoicelineHandler voicelineHandler;
    [SerializeField]
    private AudioClip[] sounds;
    [SerializeField]
    private PlayInSucession sequenceToInterrupt;

    public void PlaySequence()
    {
        if (!isActiveAndEnabled)
            return;
        if(!voicelineHandler.PriorityVoicelinesOnly)
            return;
        voicelineHandler.Interrupt();
        sequenceToInterrupt.InterruptSequence();
        StartCoroutine(nameof(Sequence));
    }

    private IEnumerator Sequence()
    {
        for (int i = 0; i < sounds.Length; i++)
        {
            AudioClip sound = sounds[i];
            // When PriorityTrySay refuses a clip, the loop waits one frame and decrements i so the
            // same clip is retried; an accepted clip waits its full length in real time, so time
            // scale does not shorten it.
            if (voicelineHandler.PriorityTrySay(sound))
                yield return new WaitForSecondsRealtime(sound.length);
            else
            {
                yield return null;
                --i;
            }
        }

        // Priority-only mode ends after the last clip, so another PlaySequence call returns early
        // until that mode is set again.
        voicelineHandler.PriorityVoicelinesOnly = false;

        VoicelinesSaid.Forget(sounds);
    }
}
