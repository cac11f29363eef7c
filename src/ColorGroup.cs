/*
 * Holds the nine sticker colors of one cube face as a 3×3 grid. It can fill the grid from a single
 * color, from three `EdgeStickers` rows or from nine values, and can write it back onto a
 * `StickerGroup`. It can also flatten it to an array, mirror it top to bottom, print it, and test
 * equality against another group under quarter-turn rotations.
 */
using System;


/// <summary>
/// Field names read row then column. The first word is the row (Plus top, Neutral middle, Minus
/// bottom, as the `EdgeStickers` constructor assigns them) and the second is the column (Minus
/// left, Neutral middle, Plus right).
/// </summary>
[Serializable]
public struct ColorGroup
{
    public StickerColor StickerPlusMinus;
    public StickerColor StickerPlusNeutral;
    public StickerColor StickerPlusPlus;

    public StickerColor StickerNeutralMinus;
    public StickerColor StickerNeutralNeutral;
    public StickerColor StickerNeutralPlus;

    public StickerColor StickerMinusMinus;
    public StickerColor StickerMinusNeutral;
    public StickerColor StickerMinusPlus;


    /// <summary>
    /// Fills all nine cells with one color, as `CubeState` does for its default solved faces.
    /// </summary>
    public ColorGroup(StickerColor all)
    {
        StickerPlusMinus =
        StickerPlusNeutral =
        StickerPlusPlus =
        StickerNeutralMinus =
        StickerNeutralNeutral =
        StickerNeutralPlus =
        StickerMinusMinus =
        StickerMinusNeutral =
        StickerMinusPlus = all;
    }
    /// <summary>
    /// The top, middle and bottom rows each supply their left, middle and right sticker colors.
    /// </summary>
    public ColorGroup(EdgeStickers top, EdgeStickers middle, EdgeStickers bottom)
    {
        StickerPlusMinus = top.left.Color;
        StickerPlusNeutral = top.middle.Color;
        StickerPlusPlus = top.right.Color;

        StickerNeutralMinus = middle.left.Color;
        StickerNeutralNeutral = middle.middle.Color;
        StickerNeutralPlus = middle.right.Color;

        StickerMinusMinus = bottom.left.Color;
        StickerMinusNeutral = bottom.middle.Color;
        StickerMinusPlus = bottom.right.Color;
    }
    /// <summary>
    /// Parameters run row by row from top-left to bottom-right, the same order `ToArray` returns.
    /// </summary>
    public ColorGroup(StickerColor stickerPlusMinus, StickerColor stickerPlusNeutral, StickerColor stickerPlusPlus, StickerColor stickerNeutralMinus, StickerColor stickerNeutralNeutral, StickerColor stickerNeutralPlus, StickerColor stickerMinusMinus, StickerColor stickerMinusNeutral, StickerColor stickerMinusPlus)
    {
        StickerPlusMinus = stickerPlusMinus;
        StickerPlusNeutral = stickerPlusNeutral;
        StickerPlusPlus = stickerPlusPlus;
        StickerNeutralMinus = stickerNeutralMinus;
        StickerNeutralNeutral = stickerNeutralNeutral;
        StickerNeutralPlus = stickerNeutralPlus;
        StickerMinusMinus = stickerMinusMinus;
        StickerMinusNeutral = stickerMinusNeutral;
        StickerMinusPlus = stickerMinusPlus;
    }


    /// <summary>
    /// Copies each cell into the `Color` of the sticker with the same name, so the two groups must
    /// use the same layout.
    /// </summary>
    public void ApplyTo(StickerGroup stickers)
    {
        stickers.StickerPlusMinus.Color = StickerPlusMinus;
        stickers.StickerPlusNeutral.Color = StickerPlusNeutral;
        stickers.StickerPlusPlus.Color = StickerPlusPlus;
        stickers.StickerNeutralMinus.Color = StickerNeutralMinus;
        stickers.StickerNeutralNeutral.Color = StickerNeutralNeutral;
        stickers.StickerNeutralPlus.Color = StickerNeutralPlus;
        stickers.StickerMinusMinus.Color = StickerMinusMinus;
        stickers.StickerMinusNeutral.Color = StickerMinusNeutral;
        stickers.StickerMinusPlus.Color = StickerMinusPlus;
    }

    public StickerColor[] ToArray()
    {
        return new StickerColor[] { StickerPlusMinus, StickerPlusNeutral, StickerPlusPlus, StickerNeutralMinus, StickerNeutralNeutral, StickerNeutralPlus, StickerMinusMinus, StickerMinusNeutral, StickerMinusPlus };
    }

    /// <summary>
    /// Swaps the top and bottom rows but keeps each row's left-to-right order, mirroring the grid
    /// vertically; the middle row is unchanged.
    /// </summary>
    public ColorGroup Flipped()
    {
        return new ColorGroup(StickerMinusMinus, StickerMinusNeutral, StickerMinusPlus, StickerNeutralMinus, StickerNeutralNeutral, StickerNeutralPlus, StickerPlusMinus, StickerPlusNeutral, StickerPlusPlus);
    }

    /// <summary>
    /// Checks whether `stillColorGroup` equals this grid turned by quarter turns. The count is
    /// reduced with `Mod(4)` to cases 0 to 3, and the default throws if any other value results.
    /// The centre cell is compared directly in every case.
    /// </summary>
    public bool EqualWhenRotated(ColorGroup stillColorGroup, int numberOfRotations)
    {
        switch (numberOfRotations.Mod(4))
        {
            case 0:
                // Struct `Equals` compares all nine fields.
                return Equals(stillColorGroup);
            // One quarter turn clockwise: the still top row must equal this grid's left column
            // read bottom to top (bottom-left, middle-left, top-left).
            case 1:
                return stillColorGroup.StickerPlusMinus == StickerMinusMinus && stillColorGroup.StickerPlusNeutral == StickerNeutralMinus && stillColorGroup.StickerPlusPlus == StickerPlusMinus &&
                    stillColorGroup.StickerNeutralMinus == StickerMinusNeutral && stillColorGroup.StickerNeutralNeutral == StickerNeutralNeutral && stillColorGroup.StickerNeutralPlus == StickerPlusNeutral &&
                    stillColorGroup.StickerMinusMinus == StickerMinusPlus && stillColorGroup.StickerMinusNeutral == StickerNeutralPlus && stillColorGroup.StickerMinusPlus == StickerPlusPlus;
            // Half turn: each cell matches the point-mirrored cell, for example top-left with
            // bottom-right.
            case 2:
                return stillColorGroup.StickerPlusMinus == StickerMinusPlus && stillColorGroup.StickerPlusNeutral == StickerMinusNeutral && stillColorGroup.StickerPlusPlus == StickerMinusMinus &&
                    stillColorGroup.StickerNeutralMinus == StickerNeutralPlus && stillColorGroup.StickerNeutralNeutral == StickerNeutralNeutral && stillColorGroup.StickerNeutralPlus == StickerNeutralMinus &&
                    stillColorGroup.StickerMinusMinus == StickerPlusPlus && stillColorGroup.StickerMinusNeutral == StickerPlusNeutral && stillColorGroup.StickerMinusPlus == StickerPlusMinus;
            // Three quarter turns, one counterclockwise: the still top row must equal this grid's
            // right column read top to bottom.
            case 3:
                return stillColorGroup.StickerPlusMinus == StickerPlusPlus && stillColorGroup.StickerPlusNeutral == StickerNeutralPlus && stillColorGroup.StickerPlusPlus == StickerMinusPlus &&
                    stillColorGroup.StickerNeutralMinus == StickerPlusNeutral && stillColorGroup.StickerNeutralNeutral == StickerNeutralNeutral && stillColorGroup.StickerNeutralPlus == StickerMinusNeutral &&
                    stillColorGroup.StickerMinusMinus == StickerPlusMinus && stillColorGroup.StickerMinusNeutral == StickerNeutralMinus && stillColorGroup.StickerMinusPlus == StickerMinusMinus;
            default:
                throw new ArgumentException("Error while comparing rotated color groups");
        }
    }

    /// <summary>
    /// Prints the three rows top to bottom, separated by tabs, with each color formatted by
    /// `Color()`.
    /// </summary>
    public override string ToString()
    {
        return $"( {StickerPlusMinus.Color()}, {StickerPlusNeutral.Color()}, {StickerPlusPlus.Color()} ) \t ( {StickerNeutralMinus.Color()}, {StickerNeutralNeutral.Color()}, {StickerNeutralPlus.Color()} ) \t ( {StickerMinusMinus.Color()}, {StickerMinusNeutral.Color()}, {StickerMinusPlus.Color()} )";
    }
}
