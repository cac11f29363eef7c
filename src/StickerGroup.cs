using System;
using UnityEngine;

/// <summary>
/// The nine stickers of a face. The first word of a field is the sign of the sticker's first
/// plane-local coordinate (a), the second the sign of its second (b), where (a, b) is
/// <see cref="PlaneExtensionMethods.GlobalToLocalVector"/> of the face's plane.
/// </summary>
[Serializable]
public class StickerGroup
{
    public Sticker StickerPlusMinus;
    public Sticker StickerPlusNeutral;
    public Sticker StickerPlusPlus;

    public Sticker StickerNeutralMinus;
    public Sticker StickerNeutralNeutral;
    public Sticker StickerNeutralPlus;

    public Sticker StickerMinusMinus;
    public Sticker StickerMinusNeutral;
    public Sticker StickerMinusPlus;

    private static readonly Vector2Int[] Positions =
    {
        new(1, -1), new(1, 0), new(1, 1),
        new(0, -1), new(0, 0), new(0, 1),
        new(-1, -1), new(-1, 0), new(-1, 1),
    };

    private Sticker this[Vector2Int position]
    {
        get => (position.x, position.y) switch
        {
            (1, -1) => StickerPlusMinus,
            (1, 0) => StickerPlusNeutral,
            (1, 1) => StickerPlusPlus,
            (0, -1) => StickerNeutralMinus,
            (0, 0) => StickerNeutralNeutral,
            (0, 1) => StickerNeutralPlus,
            (-1, -1) => StickerMinusMinus,
            (-1, 0) => StickerMinusNeutral,
            (-1, 1) => StickerMinusPlus,
            _ => throw new ArgumentException("Variable position should have components of -1, 0 or 1!"),
        };
        set
        {
            switch ((position.x, position.y))
            {
                case (1, -1): StickerPlusMinus = value; break;
                case (1, 0): StickerPlusNeutral = value; break;
                case (1, 1): StickerPlusPlus = value; break;
                case (0, -1): StickerNeutralMinus = value; break;
                case (0, 0): StickerNeutralNeutral = value; break;
                case (0, 1): StickerNeutralPlus = value; break;
                case (-1, -1): StickerMinusMinus = value; break;
                case (-1, 0): StickerMinusNeutral = value; break;
                case (-1, 1): StickerMinusPlus = value; break;
                default: throw new ArgumentException("Variable position should have components of -1, 0 or 1!");
            }
        }
    }

    /// <summary>
    /// The plane-local position (a, b) of the field that holds the sticker.
    /// </summary>
    public Vector2Int LocalPositionOf(Sticker sticker)
    {
        foreach (var position in Positions)
        {
            if (this[position] == sticker)
                return position;
        }
        throw new ArgumentException("Variable sticker should be on this face!");
    }

    public void ForEach(Action<Sticker> action)
    {
        foreach (var position in Positions)
            action(this[position]);
    }

    /// <summary>
    /// The row of stickers along the face's edge towards direction, as an <see cref="EdgeStickers"/>
    /// (so a parity other than -1 swaps its ends).
    /// </summary>
    public EdgeStickers GetEdgeStickers(Vector3Int direction, FaceProperties properties, int parity)
    {
        Vector2Int[] line = EdgeLine(properties.Plane.GlobalToLocalVector(direction));
        return new EdgeStickers(this[line[0]], this[line[1]], this[line[2]], parity);
    }

    /// <summary>
    /// The middle row of stickers that the turn of the middle slice in plane passes through.
    /// </summary>
    public EdgeStickers GetMiddleStickers(FaceProperties properties, Plane plane, int parity)
    {
        Vector2Int[] line = MiddleLine(properties.Plane.GlobalToLocalVector(plane.NormalVectors().Item1));
        return new EdgeStickers(this[line[0]], this[line[1]], this[line[2]], parity);
    }

    public void SetEdgeStickers(EdgeStickers stickers, Vector3Int direction, FaceProperties properties, int parity)
    {
        Set(EdgeLine(properties.Plane.GlobalToLocalVector(direction)), stickers, parity);
    }

    public void SetMiddleStickers(EdgeStickers stickers, FaceProperties properties, Plane plane, int parity)
    {
        Set(MiddleLine(properties.Plane.GlobalToLocalVector(plane.NormalVectors().Item1)), stickers, parity);
    }

    public void SetEdgeStickers(StickerColor left, StickerColor middle, StickerColor right, Vector3Int direction, FaceProperties properties, int parity)
    {
        SetColors(GetEdgeStickers(direction, properties, parity), left, middle, right);
    }

    public void SetMiddleStickers(StickerColor left, StickerColor middle, StickerColor right, FaceProperties properties, Plane plane, int parity)
    {
        SetColors(GetMiddleStickers(properties, plane, parity), left, middle, right);
    }

    public ColorGroup ToColorGroup(bool flipped = false)
    {
        var colorGroup = new ColorGroup(StickerPlusMinus.Color, StickerPlusNeutral.Color, StickerPlusPlus.Color,
            StickerNeutralMinus.Color, StickerNeutralNeutral.Color, StickerNeutralPlus.Color,
            StickerMinusMinus.Color, StickerMinusNeutral.Color, StickerMinusPlus.Color);
        return flipped ? colorGroup.Flipped() : colorGroup;
    }

    private void Set(Vector2Int[] line, EdgeStickers stickers, int parity)
    {
        // The parity swap is its own inverse, so swapping again gives the order the Get reads in.
        var ordered = new EdgeStickers(stickers.left, stickers.middle, stickers.right, parity);
        this[line[0]] = ordered.left;
        this[line[1]] = ordered.middle;
        this[line[2]] = ordered.right;
    }

    private static void SetColors(EdgeStickers stickers, StickerColor left, StickerColor middle, StickerColor right)
    {
        stickers.left.Color = left;
        stickers.middle.Color = middle;
        stickers.right.Color = right;
    }

    private static Vector2Int[] EdgeLine(Vector2Int direction) => (direction.x, direction.y) switch
    {
        (0, 1) => new Vector2Int[] { new(-1, 1), new(0, 1), new(1, 1) },
        (0, -1) => new Vector2Int[] { new(-1, -1), new(0, -1), new(1, -1) },
        (1, 0) => new Vector2Int[] { new(1, 1), new(1, 0), new(1, -1) },
        (-1, 0) => new Vector2Int[] { new(-1, -1), new(-1, 0), new(-1, 1) },
        _ => throw new ArgumentException("Variable direction should lie in the face's plane!"),
    };

    private static Vector2Int[] MiddleLine(Vector2Int normal) => (normal.x, normal.y) switch
    {
        (1, 0) => new Vector2Int[] { new(0, 1), new(0, 0), new(0, -1) },
        (0, 1) => new Vector2Int[] { new(1, 0), new(0, 0), new(-1, 0) },
        _ => throw new ArgumentException("Variable plane should cross the face!"),
    };
}
