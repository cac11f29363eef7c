/*
 * Keeps one static flag shared by every instance: pointer enter on any such object sets it and
 * pointer exit clears it, so the latest event wins.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SettingsButtonScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public static bool entered = false;

    public void OnPointerEnter(PointerEventData eventData)
    {
        entered = true;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        entered = false;
    }
}
