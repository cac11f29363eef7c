/*
 * Names three axis planes and a contract for timed clockwise or counterclockwise rotation tweens.
 */
using DG.Tweening;

public enum Plane
{
    XY,
    YZ,
    ZX
}

public interface IRotate
{
    Tween AnimateClockwise(float time);
    Tween AnimateCounterClockwise(float time);
}
