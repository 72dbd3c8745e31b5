/*
 * Shows this object's text in the shared tooltip while the pointer is over it, and hides the
 * tooltip when the pointer leaves or a drag starts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using TMPro;

public class MouseOverText : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler
{
    public string text;
    private MouseBox mouseBoxObject;

    void Start()
    {
        mouseBoxObject = GameObject.Find("MouseManager").GetComponent<MouseBox>();
    }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        // A null text skips showing the box, but the text is still passed on, so an open box would
        // be cleared.
        if (text != null)
        {
            mouseBoxObject.EnableBox();
        }
        mouseBoxObject.UpdateText(text);
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        mouseBoxObject.DisableBox();
    }

    /// <summary>
    /// Hides the tooltip at the start of a drag so it does not trail the dragged item.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {   
        mouseBoxObject.DisableBox();
    }
}
