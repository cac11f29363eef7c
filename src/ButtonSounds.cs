/*
 * Gives a UI element pointer feedback. It plays hover, press and release sounds through
 * `ShaderSingleton` and scales the transform: 1.1 on hover, 1.2 while pressed, and back to 1 on
 * release or exit.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class ButtonSounds : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        ShaderSingleton.Instance.PlayPress();

        transform.localScale = new Vector2(1.2f, 1.2f);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        ShaderSingleton.Instance.PlayHover();

        transform.localScale = new Vector2(1.1f, 1.1f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        ShaderSingleton.Instance.PlayRelease();

        transform.localScale = new Vector2(1, 1);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Exit resets the scale but plays no sound.
        transform.localScale = new Vector2(1, 1);
    }
}
