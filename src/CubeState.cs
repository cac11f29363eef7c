using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// The default fields are a solved cube with one uniform color per face. Uniform groups match at
/// every rotation count, so for solved cubes only which color sits in which slot matters.
/// </summary>
[CreateAssetMenu(fileName = "New CubeState", menuName = "ScriptableObjects/CubeState")]
public class CubeState : ScriptableObject
{
    public ColorGroup Forward = new ColorGroup(StickerColor.Orange);
    public ColorGroup Back = new ColorGroup(StickerColor.Red);
    public ColorGroup Left = new ColorGroup(StickerColor.Yellow);
    public ColorGroup Right = new ColorGroup(StickerColor.White);
    public ColorGroup Up = new ColorGroup(StickerColor.Blue);
    public ColorGroup Down = new ColorGroup(StickerColor.Green);


    /// <summary>
    /// Writes each group onto its face, using two neighbouring faces as that face's up and right
    /// reference.
    /// </summary>
    public void ApplyTo(Dictionary<Vector3Int, Face> faceDictionary)
    {
        Face right = faceDictionary[Vector3Int.right];
        Face up = faceDictionary[Vector3Int.up];
        Face forward = faceDictionary[Vector3Int.forward];

        Face down = faceDictionary[Vector3Int.down];
        Face left = faceDictionary[Vector3Int.left];
        Face back = faceDictionary[Vector3Int.back];

        CorrectedSet(Up, up, back, right);
        CorrectedSet(Forward, forward, up, right);
        CorrectedSet(Down, down, forward, right);
        CorrectedSet(Right, right, forward, up);
        CorrectedSet(Back, back, right, up);
        CorrectedSet(Left, left, back, up);
    }

    /// <summary>
    /// The top row is written along up's normal, and the bottom row along its negation with parity
    /// negated. With face parity 1 the top row goes Minus to Plus and the bottom row Plus to Minus;
    /// otherwise both flip. The middle row goes Minus to Plus only when right's parity is -1.
    /// </summary>
    private void CorrectedSet(ColorGroup colorGroup, Face forward, Face up, Face right) // Never "auto-solvable"
    {
        // Set stickers and stickers' parities
        if (forward.Properties.Parity == 1)
        {
            forward.Stickers.SetEdgeStickers(colorGroup.StickerPlusMinus, colorGroup.StickerPlusNeutral, colorGroup.StickerPlusPlus, up.Properties.NormalVector, forward.Properties, forward.Properties.Parity);
        }
        else
        {
            forward.Stickers.SetEdgeStickers(colorGroup.StickerPlusPlus, colorGroup.StickerPlusNeutral, colorGroup.StickerPlusMinus, up.Properties.NormalVector, forward.Properties, forward.Properties.Parity);
        }
        if (right.Properties.Parity == -1)
        {
            forward.Stickers.SetMiddleStickers(colorGroup.StickerNeutralMinus, colorGroup.StickerNeutralNeutral, colorGroup.StickerNeutralPlus, forward.Properties, up.Properties.Plane, right.Properties.Parity);
        }
        else
        {
            forward.Stickers.SetMiddleStickers(colorGroup.StickerNeutralPlus, colorGroup.StickerNeutralNeutral, colorGroup.StickerNeutralMinus, forward.Properties, up.Properties.Plane, right.Properties.Parity);
        }
        if (forward.Properties.Parity == 1)
        {
            forward.Stickers.SetEdgeStickers(colorGroup.StickerMinusPlus, colorGroup.StickerMinusNeutral, colorGroup.StickerMinusMinus, up.Properties.NormalVector * -1, forward.Properties, -forward.Properties.Parity);
        }
        else
        {
            forward.Stickers.SetEdgeStickers(colorGroup.StickerMinusMinus, colorGroup.StickerMinusNeutral, colorGroup.StickerMinusPlus, up.Properties.NormalVector * -1, forward.Properties, -forward.Properties.Parity);
        }
    }

    /// <summary>
    /// Tries all 24 orientations. On each line the six groups are this cube's faces placed into
    /// other's Up, Forward, Down, Right, Back and Left slots, and the six numbers are quarter turns
    /// per slot before CompareConfiguration adds its offsets.
    /// </summary>
    public bool EqualsCubeState(CubeState other)
    {
        return
            CompareConfiguration(other, Up, Forward, Down, Right, Back, Left, 0, 0, 0, 0, 0, 0) || // Cube is same as other (though it has been rotated)
            CompareConfiguration(other, Forward, Down, Back, Right, Up, Left, 3, 1, 1, 1, 3, 3) || // Other has been rotated with UP as FORWARD
            CompareConfiguration(other, Down, Back, Up, Right, Forward, Left, 0, 2, 0, 2, 2, 2) || // Other has been rotated with UP as DOWN
            CompareConfiguration(other, Back, Up, Forward, Right, Down, Left, 1, 1, 3, 3, 3, 1) || // Other has been rotated with UP as BACK

            CompareConfiguration(other, Up, Back, Down, Left, Forward, Right, 2, 0, 2, 2, 0, 2) || // Other has been rotated with FORWARD as FORWARD
            CompareConfiguration(other, Forward, Up, Back, Left, Down, Right, 1, 3, 3, 1, 1, 3) || // Other has been rotated with FORWARD as UP
            CompareConfiguration(other, Down, Forward, Up, Left, Back, Right, 2, 2, 2, 0, 2, 0) || // Other has been rotated with FORWARD as DOWN
            CompareConfiguration(other, Back, Down, Forward, Left, Up, Right, 3, 3, 1, 3, 1, 1) || // Other has been rotated with FORWARD as BACK

            CompareConfiguration(other, Up, Left, Down, Forward, Right, Back, 3, 1, 1, 1, 3, 3) || // Other has been rotated with RIGHT as FORWARD
            CompareConfiguration(other, Forward, Left, Back, Down, Right, Up, 2, 0, 2, 2, 0, 2) || // Other has been rotated with RIGHT as UP
            CompareConfiguration(other, Down, Left, Up, Back, Right, Forward, 3, 3, 1, 3, 1, 1) || // Other has been rotated with RIGHT as DOWN
            CompareConfiguration(other, Back, Left, Forward, Up, Right, Down, 0, 2, 0, 2, 2, 2) || // Other has been rotated with RIGHT as BACK

            CompareConfiguration(other, Up, Right, Down, Back, Left, Forward, 1, 3, 3, 1, 1, 3) || // Other has been rotated with LEFT as FORWARD
            CompareConfiguration(other, Forward, Right, Back, Up, Left, Down, 0, 0, 0, 0, 0, 0) || // Other has been rotated with LEFT as UP
            CompareConfiguration(other, Down, Right, Up, Forward, Left, Back, 1, 1, 3, 3, 3, 1) || // Other has been rotated with LEFT as DOWN
            CompareConfiguration(other, Back, Right, Forward, Down, Left, Up, 2, 2, 2, 0, 2, 0) || // Other has been rotated with LEFT as BACK

            CompareConfiguration(other, Right, Forward, Left, Down, Back, Up, 1, 3, 3, 1, 1, 3) || // Other has been rotated with UP as RIGHT
            CompareConfiguration(other, Right, Down, Left, Back, Up, Forward, 2, 0, 2, 2, 0, 2) || // Other has been rotated with DOWN as RIGHT
            CompareConfiguration(other, Right, Back, Left, Up, Forward, Down, 3, 1, 1, 1, 3, 3) || // Other has been rotated with BACK as RIGHT
            CompareConfiguration(other, Right, Up, Left, Forward, Down, Back, 0, 0, 0, 0, 0, 0) || // Other has been rotated with FORWARD as RIGHT

            CompareConfiguration(other, Left, Forward, Right, Up, Back, Down, 1, 1, 3, 3, 3, 1) || // Other has been rotated with FORWARD as LEFT
            CompareConfiguration(other, Left, Down, Right, Forward, Up, Back, 0, 2, 0, 2, 2, 2) || // Other has been rotated with DOWN as LEFT
            CompareConfiguration(other, Left, Back, Right, Down, Forward, Up, 3, 3, 1, 3, 1, 1) || // Other has been rotated with BACK as LEFT
            CompareConfiguration(other, Left, Up, Right, Back, Down, Forward, 2, 2, 2, 0, 2, 0);   // Other has been rotated with UP as LEFT
    }

    /// <summary>
    /// rotations needs six entries in slot order and is changed in place; literal params give a
    /// fresh array per call, but a reused array would keep the offsets.
    /// </summary>
    private bool CompareConfiguration(CubeState other, ColorGroup up, ColorGroup forward, ColorGroup down, ColorGroup right, ColorGroup back, ColorGroup left, params int[] rotations)
    {
        // The second line passes 3, 1, 1, 1, 3, 3, which becomes 3, 4, 1, 4, 3, 4 after the
        // offsets, and Mod(4) turns that into 3, 0, 1, 0, 3, 0. The first line becomes 0, 3, 0, 3,
        // 0, 1.
        rotations[1] += 3; // One recursive step makes a full step and a half step clockwise in the index system, so half a step has to be removed
        rotations[3] += 3; // One recursive step makes a full step and a half step clockwise in the index system, so half a step has to be removed
        rotations[5]++; // One recursive step makes a full step and a half step clockwise in the index system, so half a step has to be added

        // Check each face in or with the color group rotated
        return up.EqualWhenRotated(other.Up, rotations[0]) &&
               forward.EqualWhenRotated(other.Forward, rotations[1]) &&
               down.EqualWhenRotated(other.Down, rotations[2]) &&
               right.EqualWhenRotated(other.Right, rotations[3]) &&
               back.EqualWhenRotated(other.Back, rotations[4]) &&
               left.EqualWhenRotated(other.Left, rotations[5]);
    }

    public override string ToString()
    {
        return $"{nameof(Up)}:\t {Up}\n" +
               $"{nameof(Forward)}: {Forward}\n" +
               $"{nameof(Down)}:\t {Down}\n" +
               $"{nameof(Right)}:\t {Right}\n" +
               $"{nameof(Back)}:\t {Back}\n" +
               $"{nameof(Left)}:\t {Left}";
    }
}
