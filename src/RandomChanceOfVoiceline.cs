/*
 * With chance chanceOfSound, plays after delay a random clip from those not yet recorded as said.
 * A clip leaves the pool only when it is actually said.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomChanceOfVoiceline : MonoBehaviour {
    [SerializeField] [Range(0f, 1f)] private float chanceOfSound = 0.3f;
    [SerializeField] private float delay = 1f;
    
    [Space]
    [SerializeField] private VoicelineHandler voicelineHandler;
    [SerializeField] private AudioClip[] voicelines;
    private List<AudioClip> voicelinesAvailable; 
    
    [Space]
    [SerializeField] private UnityEngine.Events.UnityEvent<string> onSayVoiceline;
    
    private void Awake() {
        // The pool is built once here, and not refilled later in this object's life.
        voicelinesAvailable = VoicelinesSaid.UnsaidVoicelines(voicelines);
    }

    public void PotentiallyPlaySound() {
        if (Random.value <= chanceOfSound) {
            Invoke(nameof(AttemptVoiceline), delay);
        }
    }

    private void AttemptVoiceline() {
        // With an empty pool, the said record for these clips is cleared, but the list stays empty
        // until Awake runs again.
        if (voicelinesAvailable.Count == 0) {
            VoicelinesSaid.Forget(voicelines);
            return;
        }

        var chosenVoiceline = voicelinesAvailable[Random.Range(0, voicelinesAvailable.Count)];
        // A clip that TrySay refuses stays in the pool for a later attempt.
        if (voicelineHandler.TrySay(chosenVoiceline)) {
            voicelinesAvailable.Remove(chosenVoiceline);
            onSayVoiceline?.Invoke(chosenVoiceline.name);
        }
    }
}
