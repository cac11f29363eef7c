/*
 * Sets the Image's alpha hit-test threshold at Start, so clicks on pixels with alpha below
 * `threshold` (0.9 by default) do not hit the button.
 */
using UnityEngine;
using UnityEngine.UI;


public class AlphaThreshold : MonoBehaviour
{
    [SerializeField]
    private float threshold=0.9f;

    [SerializeField]
    private Image button;


    private void Start()
    {
        button.alphaHitTestMinimumThreshold = threshold;
    }
}
