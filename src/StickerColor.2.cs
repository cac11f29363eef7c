/// <summary>
/// None comes first, so an unset field defaults to None.
/// </summary>
public enum StickerColor
{
    None,
    White,
    Red,
    Green,
    Yellow,
    Orange,
    Blue
}
