/*
 * Activates only the GameObjects listed for the given controller type and deactivates the rest.
 * The `gamepad` list is shown for any non-keyboard type.
 */
using UnityEngine;

public class ControllerUniqueObjects : MonoBehaviour
{
    [SerializeField]
    private GameObject[] gamepad;
    [SerializeField]
    private GameObject[] keyboard;

    [Space(20)]
    [SerializeField]
    private GameObject[] Playstation;
    [SerializeField]
    private GameObject[] XBox;
    [SerializeField]
    private GameObject[] Switch;


    // Called by ControllerIdentifier
    public void Select(ControllerType controllerType)
    {
        SetAllActive(Switch, controllerType == ControllerType.Switch);
        SetAllActive(Playstation, controllerType == ControllerType.Playstation);
        SetAllActive(XBox, controllerType == ControllerType.XBox);
        SetAllActive(keyboard, controllerType == ControllerType.KeyboardMouse);
        // This call runs last, so an object listed in several arrays ends up with the state this
        // call sets.
        SetAllActive(gamepad, controllerType != ControllerType.KeyboardMouse);
    }

    private void SetAllActive(GameObject[] gameObjects, bool active)
    {
        // An empty array changes nothing.
        foreach (var item in gameObjects)
        {
            item.SetActive(active);
        }
    }
}
