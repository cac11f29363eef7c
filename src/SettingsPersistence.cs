/*
 * Links the settings UI to SettingsSaver. Awake fills the controls from stored values once, and
 * each handler writes its value back. Sensitivity is kept as a signed vector: the slider gives its
 * size and the toggles give its signs.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPersistence : MonoBehaviour {
    [SerializeField] private Slider FOVSlider;
    [SerializeField] private TMP_Dropdown quality;
    
    [SerializeField] private Slider sensitivitySlider;
    [SerializeField] private Toggle sensitivityInvertX;
    [SerializeField] private Toggle sensitivityInvertY;

    private bool hasAlreadyAwoken;
    
    public void Awake() {
        // Awake is public, so it can be called again; this flag makes a second call do nothing.
        if (hasAlreadyAwoken) {
            return;
        }
        hasAlreadyAwoken = true;
        
        FOVSlider.value = SettingsSaver.GetFOV();
        quality.value = (int)SettingsSaver.GetQuality();
        
        var sensitivity = SettingsSaver.GetSensitivity();
        // The slider shows the size of x only. A stored (-1.5, 1.5) sets the slider to 1.5, turns
        // invert X on and leaves invert Y off.
        sensitivitySlider.value = Mathf.Abs(sensitivity.x);
        sensitivityInvertX.isOn = sensitivity.x < 0;
        sensitivityInvertY.isOn = sensitivity.y < 0;
    }

    public void FOVSliderChanged(float sliderValue) {
        SettingsSaver.SetFOV(sliderValue);
    }

    public void QualityChanged(int quality) {
        SettingsSaver.SetQuality((PostProcessingLevel)quality);
    }

    public void UpdateSensitivity() {
        // Both axes share the slider value, so a value of 2 with invert Y on stores (2, -2).
        var newSensitivity = sensitivitySlider.value * Vector2.one;
        if (sensitivityInvertX.isOn) {
            newSensitivity.x *= -1;
        }
        if (sensitivityInvertY.isOn) {
            newSensitivity.y *= -1;
        }
        SettingsSaver.SetSensitivity(newSensitivity);
    }
}
