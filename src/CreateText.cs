/*
 * Creates a text prefab as a child and sets its TextMeshPro text to the last character of this
 * GameObject's name.
 */
using UnityEngine;
using TMPro;


public class CreateText : MonoBehaviour
{
    public GameObject textPrefab;

    private void Start()
    {
        GameObject text = Instantiate(textPrefab, transform);

        // Set identity
        TextMeshPro t = text.GetComponent<TextMeshPro>();

        // The name must not be empty; for example, a name ending in "5" shows "5".
        t.text = name[name.Length - 1].ToString();

        // Only "6" and "9" get underlined.
        if (t.text == "6" || t.text == "9") // Underline
            t.fontStyle = FontStyles.Underline;
    }
}
