using UnityEngine;
using UnityEngine.Rendering;

public class PostProcessingQuality : MonoBehaviour {
    [SerializeField] private Volume high;
    [SerializeField] private Volume low;

    /// <summary>
    /// The dropdown index of a PostProcessingLevel: High or Low shows its volume, and any other
    /// value turns both volumes off.
    /// </summary>
    public void SetQuality(int quality) {
        high.gameObject.SetActive(quality == (int)PostProcessingLevel.High);
        low.gameObject.SetActive(quality == (int)PostProcessingLevel.Low);
    }

    public void SetQuality(PostProcessingLevel quality) {
        high.gameObject.SetActive(quality == PostProcessingLevel.High);
        low.gameObject.SetActive(quality == PostProcessingLevel.Low);
    }
}
