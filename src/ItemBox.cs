/*
 * An inventory slot button that can be dragged onto another slot to swap items. While dragging,
 * the button is moved under Menu Holder and follows the mouse, with raycasts off so the slot
 * beneath can receive the drop. OnDrop swaps the two items and redraws both. OnEndDrag returns the
 * button to its own slot.
 */
using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.EventSystems; 

public class ItemBox : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    public Image image;
    public Sprite sprite;
    public RectTransform rectTransform;
    public Transform initialParent;
    public Item item;
    public GameObject mouseOver;
    void Awake()
    {
        image = this.GetComponent<Image>();
        rectTransform = this.GetComponent<RectTransform>();
        // The home slot is captured once here so OnEndDrag can return the button after it has been
        // reparented.
        initialParent = this.gameObject.transform.parent;
        UpdateLooks();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Raycasting is turned off so the pointer hits the slot under the dragged image and that
        // slot's OnDrop fires.
        image.raycastTarget = false;
        this.gameObject.transform.SetParent(GameObject.Find("Menu Holder").transform);
    }

    public void OnDrag(PointerEventData eventData)
    {
        rectTransform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        image.raycastTarget = true;
        this.gameObject.transform.SetParent(initialParent);
        // Zeroing the anchored position snaps the button back onto its slot.
        rectTransform.anchoredPosition = Vector3.zero;
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (eventData.pointerDrag != null)
        {
            // The dragged object's item is read before it is overwritten, so the two items trade
            // places without a loss.
            Item newItem = eventData.pointerDrag.GetComponent<ItemBox>().item;
            eventData.pointerDrag.GetComponent<ItemBox>().item = this.item;
            this.item = newItem;
            eventData.pointerDrag.GetComponent<ItemBox>().UpdateLooks();
            UpdateLooks();
        }
    }

    public void UpdateLooks()
    {
        // An empty slot clears its hover text to null, and MouseOverText then shows no tooltip;
        // the image is also hidden through alpha.
        if (item != null)
        {
            this.gameObject.GetComponent<MouseOverText>().text = item.description;
            sprite = item.appearance;
            ShowImage();
        }
        else
        {
            this.gameObject.GetComponent<MouseOverText>().text = null;
            sprite = null;
            HideImage();
        }
        image.sprite = sprite;
    }

    public void ShowImage()
    {
        Color color = image.color;
        color.a = 1;
        image.color = color;
    }

    public void HideImage()
    {
        Color color = image.color;
        color.a = 0;
        image.color = color;
    }
}
