/*
 * Snaps a transform's local position to the nearest multiple of grid on each axis, and each local
 * Euler angle to the nearest multiple of 90 degrees.
 */
using UnityEngine;

public static class TransformExtensionMethods
{
    private const float RightAngle = 90f;

    public static void SnapToLocalGrid(this Transform transform, float grid)
    {
        // With grid 0.5, x = 0.74 becomes Round(1.48) * 0.5 = 0.5.
        transform.localPosition = new Vector3(
            Mathf.Round(transform.localPosition.x / grid) * grid,
            Mathf.Round(transform.localPosition.y / grid) * grid,
            Mathf.Round(transform.localPosition.z / grid) * grid);
        // An angle of 88.7 becomes Round(0.986) * 90 = 90.
        transform.localEulerAngles = new Vector3(
            Mathf.Round(transform.localEulerAngles.x / RightAngle) * RightAngle,
            Mathf.Round(transform.localEulerAngles.y / RightAngle) * RightAngle,
            Mathf.Round(transform.localEulerAngles.z / RightAngle) * RightAngle);
    }
}
