/*
 * Cuts off whatever the handler is playing, plays one clip through the priority path, raises
 * onSayVoiceline whether or not PriorityTrySay accepted it, then passes the clip to
 * VoicelinesSaid.Forget; an inactive component does nothing.
 */
using UnityEngine;
using UnityEngine.Events;


public class InterruptedSingleVoiceline : MonoBehaviour
{
    [SerializeField]
    private VoicelineHandler voicelineHandler;
    [SerializeField]
    private AudioClip voiceline;
    [SerializeField]
    private UnityEvent onSayVoiceline;

    public void Interrupt()
    {
        if(!isActiveAndEnabled)
            return;
        voicelineHandler.Interrupt();
        voicelineHandler.PriorityTrySay(voiceline);
        onSayVoiceline?.Invoke();

        VoicelinesSaid.Forget(voiceline);
    }
}
