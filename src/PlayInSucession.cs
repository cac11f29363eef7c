using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class PlayInSucession : MonoBehaviour {
    [SerializeField] private VoicelineHandler voicelineHandler;
    [SerializeField] private ControllerIdentifier controllerIdentifier;
    [SerializeField] private SoundWithDelay[] soundsWithDelays;

    [SerializeField] private UnityEvent<int> onNthSoundStarted;
    [SerializeField] private UnityEvent onLastSoundStarted;

    /// <summary>
    /// Priority-only mode is set so other voicelines cannot cut into the sequence; it is cleared
    /// only when the sequence ends normally.
    /// </summary>
    public void PlaySequence() {
        if (isActiveAndEnabled) {
            voicelineHandler.PriorityVoicelinesOnly = true;
            StartCoroutine(nameof(Sequence));
        }
    }

    private IEnumerator Sequence() {
        for (var i = 0; i < soundsWithDelays.Length; i++) {
            yield return new WaitForSeconds(soundsWithDelays[i].Delay);
            // The gamepad clip is used for every controller type except mouse and keyboard.
            AudioClip sound = controllerIdentifier.ControllerType == ControllerType.KeyboardMouse ? soundsWithDelays[i].Sound : soundsWithDelays[i].SoundForGamepad;
            var played = voicelineHandler.PriorityTrySay(sound);
            if (played) {
                onNthSoundStarted?.Invoke(i);
                
                // Real time is used for the clip length so the wait is not affected by the time
                // scale.
                yield return new WaitForSecondsRealtime(sound.length);
            }
            // If the sound failed to play because another voiceline has priority, just wait a bit and try to play the same sound again. Not ideal because I have to subtract 1 from i here otherwise it'd always play the next sound, but that's life.
            else {
                yield return null;
                // The loop's i++ cancels this, so the same clip is retried next frame.
                i--;
            }
        }
        voicelineHandler.PriorityVoicelinesOnly = false;
        onLastSoundStarted?.Invoke();

        // Called at the end so both clip sets are forgotten and can be played again later.
        InterruptSequence();
    }

    public void InterruptSequence() {
        StopAllCoroutines();
        
        VoicelinesSaid.Forget(soundsWithDelays.Select(soundWithDelay => soundWithDelay.Sound).ToArray());
        VoicelinesSaid.Forget(soundsWithDelays.Select(soundWithDelay => soundWithDelay.SoundForGamepad).ToArray());
    }
}
