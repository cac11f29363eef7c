using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Contains methods related to <see cref="Plane"/>.
/// The indices/vectors are considered "forward" ( rotation correlates to a positive rotation) when dealing with how
/// pieces/faces in this plane change under positive (or clockwise) rotation.
/// </summary>
public static class PlaneExtensionMethods
{
    /// <param name="index">
    /// Should be 0, 1 or 2 (like Plane).
    /// </param>
    public static Plane PlaneFromUnusedIndex(int index) => NumberExtensionMethods.Mod(index, 3)
        switch
        {
            // The index is reduced modulo 3 first, so -1 gives XY and 4 gives ZX, and the default
            // arm cannot be reached.
            0 => Plane.YZ,
            1 => Plane.ZX,
            2 => Plane.XY,
            _ => throw new ArgumentException("Variable index should be 0, 1 or 2!"),
        };

    /// <summary>
    /// Returns the index of the axis corresponding to the give <paramref name="plane"/> that is missing
    /// from the plane's representation in vector form. For example, XY does not have a <see langword="z"/>
    /// component. This means XY's unused index is 2, since the <see langword="z"/> component corresponds
    /// to index 2. It is up to the user to check if you would like to get the index from XY, YZ or ZX.
    /// </summary>
    /// <param name="plane">
    /// Must not be null.
    /// </param>
    /// <returns>
    /// The index of the axis corresponding to the give <paramref name="plane"/> that is missing
    /// from the plane's representation in vector form.
    /// </returns>
    public static int UnusedIndex(this Plane plane) => plane
        switch
        {
            // Plane is an enum and cannot be null here; this arm is reached only by a value
            // outside the three named planes.
            Plane.YZ => 0,
            Plane.ZX => 1,
            Plane.XY => 2,
            _ => throw new ArgumentNullException("Variable plane is null!"),
        };

    /// <summary>
    /// Rotates Planes 90 degress. Rotates around the axis with index [<see cref="UnusedIndex(Plane)"/> + 1].
    /// </summary>
    /// <param name="plane">
    /// Must not be null.
    /// </param>
    /// <returns>
    /// A plane with its <see cref="UnusedIndex(Plane)"/> advanced to the next index.
    /// For example, YZ's unused index is 0, so YZ's <see cref="Rotated(Plane)"/> version is ZX, since ZX's
    /// unused index is 1.
    /// </returns>
    public static Plane Rotated(this Plane plane) => plane
        switch
        {
            // Each plane steps to the one whose unused index is one higher, wrapping from 2 back
            // to 0, so three calls return the starting plane.
            Plane.XY => Plane.YZ,
            Plane.YZ => Plane.ZX,
            Plane.ZX => Plane.XY,
            _ => throw new ArgumentNullException("Variable plane is null!"),
        };

    /// <summary>
    /// Gets the two <see cref="Vector3Int"/> in the corresponding plane which has size 1.
    /// </summary>
    /// <param name="plane">
    /// Must not be null.
    /// </param>
    /// <returns>
    /// A tuple with both normal vectors in the given plane.
    /// The first item is the "positive" direction, with <see langword="y"/> and <see langword="z"/> being the "positive" directions of XY and YZ/ZX, respectively.
    /// The second item is the opposite to the given direction.
    /// </returns>
    public static (Vector3Int, Vector3Int) NormalVectors(this Plane plane) => plane
        switch
        {
            // Each pair is the plane's normal axis, positive direction first; for ZX, for example,
            // this is (up, down), the y axis.
            Plane.XY => (Vector3Int.forward, Vector3Int.back),
            Plane.YZ => (Vector3Int.right, Vector3Int.left),
            Plane.ZX => (Vector3Int.up, Vector3Int.down),
            _ => throw new ArgumentNullException("Variable plane is null!"),
        };

    /// <summary>
    /// Converts each given worldVector to a localVector in this plane.
    /// </summary>
    /// <param name="worldVectors">
    /// The input global vectors.
    /// </param>
    /// <returns>
    /// The local vectors parallel to each global vector in the given <paramref name="plane"/>,
    /// using the plane's standard orientation.
    /// </returns>
    public static Vector2Int[] GlobalToLocalVectors(this Plane plane, params Vector3Int[] worldVectors) =>
        worldVectors.Select<Vector3Int, Vector2Int>((worldVector) => plane.GlobalToLocalVector(worldVector)).ToArray();
    /// <summary>
    /// Converts the given <paramref name="worldDirection"/> to a <see cref="Vector2Int"/> with components in the given <paramref name="plane"/>.
    /// </summary>
    /// <param name="plane">
    /// Must not be null.
    /// </param>
    /// <param name="worldDirection">
    /// Must be a unit <see cref="Vector3Int"/> of the form (0,0,-1) || (0,0,1) || (0,-1,0) || (0,1,0) || (-1,0,0) || (1,0,0).
    /// </param>
    /// <returns>
    /// A <see cref="Vector2Int"/> that represents the input <paramref name="worldDirection"/> in the given <paramref name="plane"/>.
    /// </returns>
    public static Vector2Int GlobalToLocalVector(this Plane plane, Vector3Int worldDirection) => plane
        switch
        {
            // Components are taken in the plane's cyclic order, so ZX puts z first: (1,0,0) in ZX
            // becomes (0,1). The normal component is dropped.
            Plane.XY => new Vector2Int(worldDirection.x, worldDirection.y),
            Plane.YZ => new Vector2Int(worldDirection.y, worldDirection.z),
            Plane.ZX => new Vector2Int(worldDirection.z, worldDirection.x),
            _ => throw new ArgumentNullException("Variable plane is null!"),
        };

    /// <summary>
    /// Converts each given localVector to a worldVector by placing its components into its corresponding world axes,
    /// filling in the rest with zeros.
    /// </summary>
    /// <param name="plane">
    /// The plane that the local vectors are from.
    /// </param>
    /// <param name="localVectors">
    /// The local vectors in the given <paramref name="plane"/>.
    /// </param>
    /// <returns>
    /// The corresponding global vectors using the given rotation.
    /// </returns>
    public static Vector3Int[] LocalToGlobalVectors(this Plane plane, params Vector2Int[] localVectors) =>
        localVectors.Select<Vector2Int, Vector3Int>((localVector) => plane.LocalToGlobalVector(localVector)).ToArray();
    /// <summary>
    /// Converts the given <paramref name="localDirection"/> to a basic <see cref="Vector3Int"/>.
    /// </summary>
    /// <param name="plane">
    /// Must not be null.
    /// </param>
    /// <param name="localDirection">
    /// Must be a unit <see cref="Vector3Int"/> of the form (-1,0,0) || (1,0,0) || (0,-1,0) || (0,1,0) || (0,0,-1) || (0,0,1).
    /// </param>
    /// <returns>
    /// A <see cref="Vector3Int"/> that represents the input <paramref name="localDirection"/> in the given <paramref name="plane"/>.
    /// </returns>
    public static Vector3Int LocalToGlobalVector(this Plane plane, Vector2Int localDirection) => plane
        switch
        {
            // This is the inverse of GlobalToLocalVector for the same plane, so ZX puts local x
            // into z and local y into x.
            Plane.XY => new Vector3Int(localDirection.x, localDirection.y, 0),
            Plane.YZ => new Vector3Int(0, localDirection.x, localDirection.y),
            Plane.ZX => new Vector3Int(localDirection.y, 0, localDirection.x),
            _ => throw new ArgumentNullException("Variable plane is null!"),
        };

    /// <summary>
    /// Converts the given <paramref name="normalVector"/> in the plane <paramref name="facePlane"/> to the plane associated with the given direction of turning.
    /// </summary>
    /// <param name="facePlane">
    /// The <see cref="Plane"/> of the object being rotated (such as a <see cref="Face"/>), not the <see cref="Plane"/> of the rotation itself.
    /// <para>
    /// Therefore, this value should never be null.
    /// </para>
    /// </param>
    /// <param name="direction">
    /// Must be a <see cref="Vector3Int"/> with one component being either 1 or -1, that being both the parallel vector to the rotation axis as well as the <see cref="Plane.UnusedIndex()"/> to <paramref name="facePlane"/>. The rest of the components must be 0 if <paramref name="facePlane"/> is not null.
    /// </param>
    /// <returns>
    /// The plane for which the given <paramref name="direction"/> parallel to the rotation axis is the <see cref="Plane.UnusedIndex()"/> to it and the given <paramref name="facePlane"/>.
    /// Or throws an exception if the parameter are inoperable.
    /// </returns>
    public static Plane PlaneThatTurnsInDirection(this Plane facePlane, Vector3Int direction)
    {
        // Throws unless direction is one of the six unit vectors.
        Plane directionPlane = direction.NormalPlane();
        // The result is the third plane, the one that is neither the face's plane nor the
        // direction's plane. Two equal planes fall through to the exception.
        return (facePlane, directionPlane)
            switch
            {
                (Plane.XY, Plane.YZ) => Plane.ZX,
                (Plane.XY, Plane.ZX) => Plane.YZ,
                (Plane.ZX, Plane.XY) => Plane.YZ,
                (Plane.ZX, Plane.YZ) => Plane.XY,
                (Plane.YZ, Plane.XY) => Plane.ZX,
                (Plane.YZ, Plane.ZX) => Plane.XY,
                _ => throw new ArgumentException("Variable direction should be be one of the cardinal directions and variable facePlane should not be null!"),
            };
    }
}
