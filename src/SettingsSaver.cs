/*
 * Static PlayerPrefs getters and setters for field of view, post-processing level and mouse
 * sensitivity. Each getter returns its default when its key is missing, and each setter saves at
 * once.
 */
using UnityEngine;

public class SettingsSaver {
    private const string FOVKey = "FOV";
    public const float DefaultFOV = 100f;

    private const string QualityKey = "PostProcessing";
    public const PostProcessingLevel DefaultQuality = PostProcessingLevel.Low;
    
    private const string XSensitivityKey = "MouseSensitivityX";
    private const string YSensitivityKey = "MouseSensitivityY";
    public static readonly Vector2 DefaultSensitivity = Vector2.one; // Multiply pixels by this amount when dragging your finger

    public static float GetFOV() {
        return !PlayerPrefs.HasKey(FOVKey) ? DefaultFOV : PlayerPrefs.GetFloat(FOVKey);
    }

    public static void SetFOV(float fov) {
        PlayerPrefs.SetFloat(FOVKey, fov);
        PlayerPrefs.Save();
    }
    
    /// <summary>
    /// The level is stored as its enum integer and cast back on read.
    /// </summary>
    public static PostProcessingLevel GetQuality() {
        return !PlayerPrefs.HasKey(QualityKey) ? DefaultQuality : (PostProcessingLevel)PlayerPrefs.GetInt(QualityKey);
    }

    public static void SetQuality(PostProcessingLevel quality) {
        PlayerPrefs.SetInt(QualityKey, (int)quality);
        PlayerPrefs.Save();
    }

    public static Vector2 GetSensitivity() {
        // Only the X key is checked. The Y value is read whenever X exists, so both are always
        // written together.
        return PlayerPrefs.HasKey(XSensitivityKey) ? new Vector2(PlayerPrefs.GetFloat(XSensitivityKey), PlayerPrefs.GetFloat(YSensitivityKey)) : DefaultSensitivity;
    }

    public static void SetSensitivity(Vector2 sensitivity) {
        PlayerPrefs.SetFloat(XSensitivityKey, sensitivity.x);
        PlayerPrefs.SetFloat(YSensitivityKey, sensitivity.y);
        PlayerPrefs.Save();
    }
}
