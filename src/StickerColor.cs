/// <summary>
/// Colours a sticker can show, with None first as the default value.
/// </summary>
public enum StickerColor {
    None,
    
    White,
    Red,
    Green,
    Yellow,
    Orange,
    Blue,
}
