/*
 * Whenever any collider enters this trigger, turns the assigned face or slice of cube in the set
 * direction.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class RotateCube : MonoBehaviour {
    [SerializeField] private Cube cube;
    [SerializeField] private MonoBehaviour _face;
    
    
    [SerializeField] private bool clockwise;
    /// <summary>
    /// This is null when the assigned behaviour does not implement IRotate.
    /// </summary>
    private IRotate face => _face as IRotate;

    private void OnTriggerEnter(Collider other) {
        cube.RotateFace(face, clockwise);
    }
}
