/*
 * Classifies integer axis vectors: which coordinate plane each is perpendicular to, whether it
 * points along the positive or negative axis, and whether a 3D or 2D vector is a unit axis vector.
 * It also breaks a 2D vector into its x and y parts.
 */
using UnityEngine;

/// Parameters are mainly required to be simple 1-component gizmo vectors.
public static class VectorExtensionMethods
{
    public static Plane NormalPlane(this Vector3Int vector)
    {
        // Both signs of an axis map to the same plane: right and left give YZ, up and down give
        // ZX, forward and back give XY.
        if (vector == Vector3Int.right || vector == Vector3Int.left)
            return Plane.YZ;
        else if (vector == Vector3Int.up || vector == Vector3Int.down)
            return Plane.ZX;
        else if (vector == Vector3Int.forward || vector == Vector3Int.back)
            return Plane.XY;
        // Zero, diagonal and longer vectors such as (2,0,0) reach this throw.
        throw new System.ArgumentException("Variable vector should be be one of the basic directions!");
    }

    public static int GetParity(this Vector3Int vector)
    {
        // Positive axes give 1 and negative axes give -1; any other vector, including zero,
        // throws.
        if (vector == Vector3Int.right || vector == Vector3Int.up || vector == Vector3Int.forward)
            return 1;
        else if (vector == Vector3Int.left || vector == Vector3Int.down || vector == Vector3Int.back)
            return -1;
        throw new System.ArgumentException("Variable vector should be be one of the basic directions!");
    }

    public static bool IsBasicVector(this Vector3Int vector)
    {
        return vector == Vector3Int.right || vector == Vector3Int.up || vector == Vector3Int.forward ||
            vector == Vector3Int.left || vector == Vector3Int.down || vector == Vector3Int.back;
    }

    public static bool IsBasicVector(this Vector2Int vector)
    {
        return vector == Vector2Int.right || vector == Vector2Int.up || vector == Vector2Int.left || vector == Vector2Int.down;
    }

    public static Vector2Int[] Split(this Vector2Int vector)
    {
        // (2,-3) splits into (2,0) and (0,-3).
        return new Vector2Int[] { new(vector.x, 0), new(0, vector.y) };
    }

    public static Vector2Int[] BasicVectorComponents(this Vector2Int vector)
    {
        // Zero and unit axis vectors come back alone; anything else is split, so (1,1) gives (1,0)
        // and (0,1), and (2,0) gives (2,0) and (0,0).
        if (vector == Vector2Int.zero || vector.IsBasicVector())
            return new Vector2Int[] { vector };
        return vector.Split();
    }
}
