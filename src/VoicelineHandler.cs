using UnityEngine;

/// <summary>
/// Says one voiceline at a time on its audio source.
/// </summary>
public class VoicelineHandler : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioSource;

    /// <summary>
    /// While set, only <see cref="PriorityTrySay"/> can start a line.
    /// </summary>
    public bool PriorityVoicelinesOnly { get; set; }

    public bool TrySay(AudioClip voiceline)
    {
        if (PriorityVoicelinesOnly)
            return false;
        return PriorityTrySay(voiceline);
    }

    /// <summary>
    /// Refuses while another line is playing; otherwise plays the line and records it as said.
    /// </summary>
    public bool PriorityTrySay(AudioClip voiceline)
    {
        if (audioSource.isPlaying)
            return false;
        audioSource.clip = voiceline;
        audioSource.Play();
        VoicelinesSaid.Said(voiceline);
        return true;
    }

    public void Interrupt()
    {
        audioSource.Stop();
    }
}
