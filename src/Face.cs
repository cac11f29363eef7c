using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using static UnityEngine.Vector3Int;

/// <summary>
/// Each face keeps logical references to its stickers alongside their transforms. Animate* moves
/// the transforms, and the logical swap happens only when the tween completes.
/// </summary>
public class Face : MonoBehaviour, IRotate
{
#pragma warning disable
    // Applicable to 3x3 only, the middle stickers may only be in the members with a
    // Neutral component, and the corner-color stickers may only be in the Plus-Plus,
    // Minus-Plus, Plus-Minus and Minus-Minus members.
    // Replace "Neutral" with "Middle" and the Plus/Minus with Left/Right to know where a sticker starts on an EdgeStickers.
    // Replace "Plus/Minus/Neutral" with "Left/Right/Middle" to follow the proper right-hand rule convention,
    // and to know where a sticker goes every 90 degree rotation.
    public StickerGroup Stickers;
    public List<Face> Neighbors;
    public FaceProperties Properties;
#pragma warning restore

    public Tween AnimateClockwise(float time)
    {
        // Neighbour edge stickers are parented to this face first, so the tween carries them along
        // with it.
        StealNeighboursEdgeStickers();
        // Parity flips the local rotation sign, so a clockwise turn looks the same on opposite
        // faces. The logical rotation runs in OnComplete, so a tween killed early leaves the
        // sticker data unrotated.
        return transform.DORotate(-90 * Properties.Parity * up, time, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad)
            .OnComplete(() => RotateClockwise());
    }
    public Tween AnimateCounterClockwise(float time)
    {
        StealNeighboursEdgeStickers();
        return transform.DORotate(90 * Properties.Parity * up, time, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad)
            .OnComplete(() => RotateCounterClockwise());
    }
    /// <summary>
    /// Three clockwise turns make one counter-clockwise turn.
    /// </summary>
    private void RotateCounterClockwise()
    {
        RotateClockwise();
        RotateClockwise();
        RotateClockwise();
    }
    private void RotateClockwise()
    {
        // Negative faces cycle once and positive faces three times, so their own stickers turn the
        // opposite way to match the mirrored axis.
        for (int i = 0; i < (Properties.Parity == -1 ? 1 : 3); i++)
        {
            Sticker placeHolder = Stickers.StickerNeutralMinus;
            Stickers.StickerNeutralMinus = Stickers.StickerMinusNeutral;            // left sticker gets middle of left edge
            Stickers.StickerMinusNeutral = Stickers.StickerNeutralPlus;             // middle sticker gets middle of bottom edge
            Stickers.StickerNeutralPlus = Stickers.StickerPlusNeutral;             // right sticker gets middle of right edge
            Stickers.StickerPlusNeutral = placeHolder;                              // middle of top edge gets placeholder object (original middle of left edge)
            placeHolder = Stickers.StickerPlusPlus;
            Stickers.StickerPlusPlus = Stickers.StickerPlusMinus;                   // top right corner gets bottom right corner
            Stickers.StickerPlusMinus = Stickers.StickerMinusMinus;                 // bottom right corner gets bottom left corner
            Stickers.StickerMinusMinus = Stickers.StickerMinusPlus;                 // bottom left corner gets top left corner
            Stickers.StickerMinusPlus = placeHolder;                                // top left corner gets top right corner
        }

        // Swap the neighbours' stickers
        EdgeStickers placeHolderSticker = Neighbors[3].Stickers
            .GetEdgeStickers(Properties.NormalVector, Neighbors[3].Properties, Neighbors[3].Properties.Parity * Neighbors[0].Properties.Parity);
        // Left neighbour takes input from bottom neighbour
        Neighbors[3].Stickers.SetEdgeStickers(Neighbors[2].Stickers.GetEdgeStickers(Properties.NormalVector, Neighbors[2].Properties, Neighbors[3].Properties.Parity * Neighbors[2].Properties.Parity),
            Properties.NormalVector, Neighbors[3].Properties, Properties.Parity);
        // Bottom neighbour takes input from right neighbour
        Neighbors[2].Stickers.SetEdgeStickers(Neighbors[1].Stickers.GetEdgeStickers(Properties.NormalVector, Neighbors[1].Properties, Neighbors[2].Properties.Parity * Neighbors[1].Properties.Parity),
            Properties.NormalVector, Neighbors[2].Properties, Properties.Parity);
        // Right neighbour takes input from top neighbour
        Neighbors[1].Stickers.SetEdgeStickers(Neighbors[0].Stickers.GetEdgeStickers(Properties.NormalVector, Neighbors[0].Properties, Neighbors[1].Properties.Parity * Neighbors[0].Properties.Parity),
            Properties.NormalVector, Neighbors[1].Properties, Properties.Parity);
        // Top neighbour takes input from placeholder object references
        Neighbors[0].Stickers.SetEdgeStickers(placeHolderSticker, Properties.NormalVector, Neighbors[0].Properties, Properties.Parity);

        // Must come after the swap, so that each sticker goes back under the face that now owns it
        // logically.
        ResetNeighboursStickersParents();
    }

    private void ResetNeighboursStickersParents()
    {
        foreach (Face face in Neighbors)
        {
            EdgeStickers stickers = face.Stickers.GetEdgeStickers(Properties.NormalVector, face.Properties, Properties.Parity);
            stickers.left.transform.SetParent(face.transform);
            stickers.middle.transform.SetParent(face.transform);
            stickers.right.transform.SetParent(face.transform);
        }
    }

    /// <summary>
    /// Reads the neighbour edges from the current logical state, so it must run before the state is
    /// rotated.
    /// </summary>
    private void StealNeighboursEdgeStickers()
    {
        foreach (Face face in Neighbors)
        {
            EdgeStickers stickers = face.Stickers.GetEdgeStickers(Properties.NormalVector, face.Properties, Properties.Parity);
            stickers.left.transform.SetParent(transform);
            stickers.middle.transform.SetParent(transform);
            stickers.right.transform.SetParent(transform);
        }
    }
}
