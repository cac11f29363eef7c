/*
 * Turns a sticker color into a Unity color for rendering and into a rich-text label for text
 * output; Orange is taken halfway between Unity's yellow and red, and None or unlisted values map
 * to black.
 */
using UnityEngine;

public static class StickerColorExtensions
{
    /// <summary>
    /// Gets the corresponding <see cref="Color"/> in Unity.
    /// </summary>
    public static Color ToColor(this StickerColor stickerColor) => stickerColor switch
    {
        StickerColor.White => UnityEngine.Color.white,
        StickerColor.Red => UnityEngine.Color.red,
        StickerColor.Green => UnityEngine.Color.green,
        StickerColor.Yellow => UnityEngine.Color.yellow,
        StickerColor.Orange => UnityEngine.Color.Lerp(UnityEngine.Color.yellow, UnityEngine.Color.red, 0.5f),
        StickerColor.Blue => UnityEngine.Color.blue,
        StickerColor.None => UnityEngine.Color.black,
        _ => UnityEngine.Color.black,
    };

    /// <summary>
    /// Wraps the enum name in a rich-text color tag, so Red becomes
    /// "&lt;color=Red&gt;Red&lt;/color&gt;".
    /// </summary>
    public static string Color(this StickerColor stickerColor) => stickerColor
        switch
        {
            // None gets its plain name with no tag.
            StickerColor.None => nameof(StickerColor.None),
            _ => $"<color={stickerColor}>{stickerColor}</color>",
        };
}
