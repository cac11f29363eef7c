using UnityEngine;
using UnityEngine.Rendering;

public class PostProcessingQuality : MonoBehaviour {
    [SerializeField] private Volume high;
    [SerializeField] private Volume low;

    /// <summary>
    /// 2 shows high, 1 shows low, and any other value turns both volumes off.
    /// </summary>
    public void SetQuality(int quality) {
        high.gameObject.SetActive(quality == 2);
        low.gameObject.SetActive(quality == 1);
    }

    public void SetQuality(PostProcessingLevel quality) {
        high.gameObject.SetActive(quality == PostProcessingLevel.High);
        low.gameObject.SetActive(quality == PostProcessingLevel.Low);
    }
}
