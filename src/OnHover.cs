/*
 * While the pointer is over this UI element, it shows the listed objects and fires onHover. On
 * exit it hides them and fires onUnhover, so exit undoes enter.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class OnHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    [SerializeField] private GameObject[] showWhileHovering;
    [SerializeField] private UnityEvent onHover;
    [SerializeField] private UnityEvent onUnhover;
    
    public void OnPointerEnter(PointerEventData eventData) {
        foreach (var obj in showWhileHovering) {
            obj.SetActive(true);
        }
        
        onHover?.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData) {
        foreach (var obj in showWhileHovering) {
            obj.SetActive(false);
        }
        
        onUnhover?.Invoke();
    }
}
