/*
 * Plays one voiceline after a delay when a level inside an inclusive range is completed, unless
 * VoicelinesSaid reports it as already said.
 */
using UnityEngine;
using UnityEngine.Events;
public class LevelCompleteVoicelines : MonoBehaviour
{
    [SerializeField, Tooltip("There may be a voiceline playing once the level is complete, hence the range.\n(Inclusive, Inclusive)")]
    private int levelRangeStart = 1;
    [SerializeField, Tooltip("There may be a voiceline playing once the level is complete, hence the range.\n(Inclusive, Inclusive)")]
    private int levelRangeEnd = 6;
    [Space]
    [SerializeField]
    private VoicelineHandler voicelineHandler;
    [SerializeField]
    private float delay = 1f;
    [SerializeField]
    private AudioClip voiceline;
    [Space]
    [SerializeField]
    private UnityEvent onSayVoiceline;

    public void LevelComplete(int levelNumber)
    {
        // A level past the range calls Forget before the said check; with the range 1 to 6, level
        // 7 forgets the clip and then schedules nothing, because the range test fails.
        if (levelNumber > levelRangeEnd)
        {
            VoicelinesSaid.Forget(voiceline);
        }
        if (VoicelinesSaid.HasBeenSaid(voiceline) || !isActiveAndEnabled)
            return;
        // Invoke waits delay seconds, 1 by default, before AttemptVoiceline runs.
        if (levelRangeStart <= levelNumber && levelNumber <= levelRangeEnd)
            Invoke(nameof(AttemptVoiceline), delay);
    }

    private void AttemptVoiceline()
    {
        // The event is raised only when the handler accepts the clip.
        if (voicelineHandler.TrySay(voiceline))
            onSayVoiceline?.Invoke();
    }
}
