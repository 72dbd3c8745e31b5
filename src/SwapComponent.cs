/*
 * Drop target for inventory drags. The dropped ItemBox's item is exchanged with the weapon's
 * equipped part of the same class, so the box ends up holding the old part. Afterwards the
 * weapon's stats, the box's look and the inventory menu are refreshed. References are found by
 * object name in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SwapComponent : MonoBehaviour, IDropHandler
{
    private Weapon weapon;
    private InventoryMenu menu;
    private MouseBox mouseBox; 
    // Start is called before the first frame update
    void Start()
    {
        weapon = GameObject.Find("Weapon").GetComponent<Weapon>();
        menu = GameObject.Find("Inventory Menu").GetComponent<InventoryMenu>();
        mouseBox = GameObject.Find("MouseManager").GetComponent<MouseBox>();
    }

    public void OnDrop(PointerEventData eventData)
    {
        if(eventData.pointerDrag != null)
        {
            Item dragged = eventData.pointerDrag.GetComponent<ItemBox>().item;
            // Shows the dragged item's description, read before the swap replaces it in the box.
            mouseBox.UpdateText(dragged.description);

            // This is an exact type comparison, so a subclass of these types matches no branch and
            // is not swapped, but the refresh below still runs.
            if (dragged.GetType() == typeof(Circuits))
            {
                eventData.pointerDrag.GetComponent<ItemBox>().item = weapon.circuit;
                weapon.circuit = (Circuits)dragged;
            }
            else if (dragged.GetType() == typeof(Core))
            {
                eventData.pointerDrag.GetComponent<ItemBox>().item = weapon.core;
                weapon.core = (Core)dragged;
            }
            else if (dragged.GetType() == typeof(Prism))
            {
                eventData.pointerDrag.GetComponent<ItemBox>().item = weapon.prism;
                weapon.prism = (Prism)dragged;
            }

            weapon.UpdateStats();
            eventData.pointerDrag.GetComponent<ItemBox>().UpdateLooks();
            menu.UpdateWeaponInInventory();
        }
    }
}
