/*
 * Tracks what kind of device is first in the PlayerInput's device list, setting it in Awake and
 * checking it again every frame. When it changes, and once at startup, it fires inspector events.
 * A DualShock, XInput or Switch Pro pad fires `onGamepad` plus its brand event, and anything else
 * fires `onKeyboard`. `onChangeTo` then follows with the new type.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Switch;
using UnityEngine.InputSystem.XInput;


public class ControllerIdentifier : MonoBehaviour
{
    [SerializeField]
    private PlayerInput input;

    [Space]
    [SerializeField]
    private UnityEvent onGamepad;
    [SerializeField]
    private UnityEvent onKeyboard;

    [Space(20)]
    [SerializeField]
    private UnityEvent onPlaystation;
    [SerializeField]
    private UnityEvent onXBox;
    [SerializeField]
    private UnityEvent onSwitch;

    [Space(20)]
    [SerializeField]
    private UnityEvent<ControllerType> onChangeTo;


    public ControllerType ControllerType { get; private set; }


    private void Awake()
    {
        // `devices[0]` requires at least one paired device. Firing here gives listeners the
        // initial state.
        ControllerType = ControllerTypeOf(input.devices[0]);
        FireEvents();
    }

    private void Update()
    {
        // Check if change of device
        ControllerType currentControllerType = ControllerTypeOf(input.devices[0]);
        // Events fire only on a change, not every frame.
        if (ControllerType != currentControllerType)
        {
            ControllerType = currentControllerType;
            FireEvents();
        }
    }

    /// <summary>
    /// Checks run in order. Any device that is not one of the three pad classes, including other
    /// gamepads, maps to `KeyboardMouse`.
    /// </summary>
    private ControllerType ControllerTypeOf(InputDevice currentController)
    {
        if (currentController is UnityEngine.InputSystem.DualShock.DualShockGamepad)
        {
            return ControllerType.Playstation;
        }
        else if (currentController is XInputController)
        {
            return ControllerType.XBox;
        }
        else if (currentController is UnityEngine.InputSystem.Switch.SwitchProControllerHID)
        {
            return ControllerType.Switch;
        }
        else
        {
            return ControllerType.KeyboardMouse;
        }
    }

    private void FireEvents()
    {
        if (ControllerType == ControllerType.Switch)
        {
            onGamepad?.Invoke();
            onSwitch?.Invoke();
        }
        else if (ControllerType == ControllerType.Playstation)
        {
            onGamepad?.Invoke();
            onPlaystation?.Invoke();
        }
        else if (ControllerType == ControllerType.XBox)
        {
            onGamepad?.Invoke();
            onXBox?.Invoke();
        }
        else
        {
            onKeyboard?.Invoke();
        }
        // Fires in every branch, after the type-specific events.
        onChangeTo?.Invoke(ControllerType);
    }
}
