/*
 * Shows a zero-based level index as one-based text, so 0 reads "1".
 */
using TMPro;
using UnityEngine;

public class LevelDisplay : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text;

    public void SetText(int number) => text.text = (number + 1).ToString();
}
