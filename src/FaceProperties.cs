/*
 * Holds a face's outward axis, the plane perpendicular to it and that axis's sign, all derived in
 * the constructor from one axis vector; ParityAsBool reads and writes the sign as true for -1.
 */
using System;
using UnityEngine;

/// <summary>
/// A struct that stores the properties of a <see cref="Face"/>.
/// </summary>
[Serializable]
public struct FaceProperties
{
    public Vector3Int NormalVector;
    public Plane Plane;
    public int Parity;

    public bool ParityAsBool { get => Parity == -1; set => Parity = value ? -1 : 1; }

    public FaceProperties(Vector3Int normalVector)
    {
        if (normalVector == Vector3Int.zero)
        {
            NormalVector = Vector3Int.right;
            throw new System.ArgumentException("Variable normalVector should not be 0,0,0");
        }
        // For down (0,-1,0), Parity is -1 and Plane is ZX; a vector that is not a unit axis, such
        // as (1,1,0), makes GetParity throw.
        Parity = normalVector.GetParity();
        Plane = normalVector.NormalPlane();
        NormalVector = normalVector;
    }
}
