/*
 * Exposes Awake, OnEnable and OnDisable as UnityEvents set in the inspector, so other objects can
 * react to this object's lifecycle.
 */
using UnityEngine;
using UnityEngine.Events;


public class BasicUnityEvents : MonoBehaviour
{
    [SerializeField]
    private UnityEvent awake;
    [SerializeField]
    private UnityEvent enable;
    [SerializeField]
    private UnityEvent disable;


    private void Awake()
    {
        awake?.Invoke();
    }

    private void OnEnable()
    {
        enable?.Invoke();
    }

    private void OnDisable()
    {
        disable?.Invoke();
    }
}
