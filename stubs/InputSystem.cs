// Stand-in for the engine's Input System package (UnityEngine.InputSystem: Keyboard, KeyControl,
// InputDevice and the gamepad families, PlayerInput, InputValue). The host feeds it: key presses,
// the devices paired to a PlayerInput, and the input-action messages that PlayerInput sends.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public class InputDevice { }

    public class Gamepad : InputDevice { }

    public class Keyboard : InputDevice
    {
        /// <summary>The keyboard the host types on.</summary>
        public static Keyboard current { get; internal set; } = new Keyboard();

        public readonly KeyControl digit1Key = new KeyControl(), digit2Key = new KeyControl(), digit3Key = new KeyControl(),
            digit4Key = new KeyControl(), digit5Key = new KeyControl(), digit6Key = new KeyControl(),
            uKey = new KeyControl(), dKey = new KeyControl(), lKey = new KeyControl(), rKey = new KeyControl(),
            fKey = new KeyControl(), bKey = new KeyControl(), xKey = new KeyControl(), yKey = new KeyControl(),
            zKey = new KeyControl(), shiftKey = new KeyControl();

        internal void EndFrame()
        {
            foreach (var key in GetType().GetFields().Select(f => f.GetValue(this)).OfType<KeyControl>()) key.wasPressedThisFrame = false;
        }
    }

    public class InputValue
    {
        public InputValue(bool pressed) { isPressed = pressed; }
        public bool isPressed { get; }
    }

    public class PlayerInput : MonoBehaviour
    {
        private readonly List<InputDevice> paired = new List<InputDevice>();

        public IReadOnlyList<InputDevice> devices => paired;

        /// <summary>Pairs these devices to the player instead of the ones before.</summary>
        public void Pair(params InputDevice[] newDevices)
        {
            paired.Clear();
            paired.AddRange(newDevices);
        }

        /// <summary>Sends the action's message (On + action name) to this object's scripts, as the Send Messages behaviour does.</summary>
        public void Send(string action, bool pressed) => gameObject.SendMessage("On" + action, new InputValue(pressed));
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class KeyControl
    {
        public bool isPressed { get; private set; }
        /// <summary>True in the frame after the key went down.</summary>
        public bool wasPressedThisFrame { get; internal set; }

        public void Press()
        {
            wasPressedThisFrame |= !isPressed;
            isPressed = true;
        }

        public void Release() => isPressed = false;
    }
}

namespace UnityEngine.InputSystem.DualShock
{
    public class DualShockGamepad : Gamepad { }
}

namespace UnityEngine.InputSystem.XInput
{
    public class XInputController : Gamepad { }
}

namespace UnityEngine.InputSystem.Switch
{
    public class SwitchProControllerHID : Gamepad { }
}
