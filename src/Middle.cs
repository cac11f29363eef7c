/*
 * Turns one middle slice of the cube, which is bordered by the four faces in Neighbors. An
 * animated turn first reparents each neighbour's middle row of stickers to this object, so they
 * move with it. It then tweens a 90-degree spin about the local up axis. When the tween completes,
 * the sticker data shifts one neighbour along and every sticker is handed back to its face. A
 * counter-clockwise turn is three clockwise data steps.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using static UnityEngine.Assertions.Assert;

public class Middle : MonoBehaviour, IRotate
{
    /// <summary>
    /// RotateClockwise indexes entries 0 to 3 as a ring in turn order, so this needs at least four
    /// faces.
    /// </summary>
    public List<Face> Neighbors;
    public Plane Plane;

    public Tween AnimateClockwise(float time) {
        // The stickers must be reparented before the tween starts; otherwise only this object
        // spins and the neighbours' stickers stay put.
        StealNeighboursEdgeStickers();
        return transform.DORotate(Vector3.up * 90, time, RotateMode.LocalAxisAdd).SetEase(Ease.InOutBack).OnComplete(() => {
            RotateClockwise();
        });
    }
    
    public Tween AnimateCounterClockwise(float time) {
        StealNeighboursEdgeStickers();

        return transform.DORotate(Vector3.up * -90, time, RotateMode.LocalAxisAdd).SetEase(Ease.InOutBack).OnComplete(() => {
            RotateCounterClockwise();
        });
    }

    public void RotateCounterClockwise() {
        // Three quarter-turns clockwise end in the same state as one counter-clockwise turn, so no
        // separate data shuffle is needed.
        RotateClockwise();
        RotateClockwise();
        RotateClockwise();
    }

    public void RotateClockwise() {
        // So the front face revolves in the opposite direction.
        var neighborZeroStickers = Neighbors[3].Stickers.GetMiddleStickers(Neighbors[3].Properties, Plane, Neighbors[3].Properties.Parity * Neighbors[0].Properties.Parity);
        Neighbors[3].Stickers.SetMiddleStickers(Neighbors[2].Stickers.GetMiddleStickers(Neighbors[2].Properties, Plane, Neighbors[3].Properties.Parity * Neighbors[2].Properties.Parity), Neighbors[3].Properties, Plane, -1);
        Neighbors[2].Stickers.SetMiddleStickers(Neighbors[1].Stickers.GetMiddleStickers(Neighbors[1].Properties, Plane, Neighbors[2].Properties.Parity * Neighbors[1].Properties.Parity), Neighbors[2].Properties, Plane, -1);
        Neighbors[1].Stickers.SetMiddleStickers(Neighbors[0].Stickers.GetMiddleStickers(Neighbors[0].Properties, Plane, Neighbors[1].Properties.Parity * Neighbors[0].Properties.Parity), Neighbors[1].Properties, Plane, -1);
        Neighbors[0].Stickers.SetMiddleStickers(neighborZeroStickers, Neighbors[0].Properties, Plane, -1);
        // This returns every sticker of each neighbour to that face, not only the middle rows,
        // which undoes StealNeighboursEdgeStickers.
        ResetNeighboursStickersParents();
    }

    public void StealNeighboursEdgeStickers() {
        foreach (var neighbor in Neighbors) {
            var middleStickers = neighbor.Stickers.GetMiddleStickers(neighbor.Properties, Plane, -1);
            
            middleStickers.left.transform.SetParent(transform);
            middleStickers.middle.transform.SetParent(transform);
            middleStickers.right.transform.SetParent(transform);
        }
    }

    void ResetNeighboursStickersParents() {
        foreach (var neighbor in Neighbors) {
            neighbor.Stickers.ForEach(sticker => { sticker.transform.SetParent(neighbor.transform); });
        }
    }
}
