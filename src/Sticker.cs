/*
 * Holds a sticker's colour. Setting Color also swaps the renderer's material through
 * ShaderSingleton, so that instance must exist first.
 */
using UnityEngine;

public class Sticker : MonoBehaviour {
    [SerializeField] private Renderer Renderer;
    [SerializeField] StickerColor color;

    public StickerColor Color {
        get => color;
        set {
            color = value;
            Renderer.material = ShaderSingleton.Instance.OfColor(value);
        }
    }
}
