using UnityEngine;
using UnityEngine.UI;

public class InventoryMenu : MonoBehaviour
{
    GameObject menuHolder;
    Weapon weapon;
    MouseBox mouseBoxObject;
    Image circuitHolder;
    Image prismHolder;
    Image coreHolder;
    GameObject lootBox;
    bool lootMenuActive;
    // Start is called before the first frame update
    void Start()
    {
        menuHolder = transform.Find("Menu Holder").gameObject;
        // The menu starts hidden, and the holders below are found by path even while inactive,
        // because Transform.Find also searches inactive children.
        menuHolder.SetActive(false);
        circuitHolder = transform.Find("Menu Holder/2x3/Circuit").gameObject.GetComponent<Image>();
        prismHolder = transform.Find("Menu Holder/2x3/Prism").gameObject.GetComponent<Image>();
        coreHolder = transform.Find("Menu Holder/2x3/Core").gameObject.GetComponent<Image>();
        weapon = GameObject.Find("Weapon").GetComponent<Weapon>();
        mouseBoxObject = GameObject.Find("MouseManager").GetComponent<MouseBox>();
        lootBox = transform.Find("LootBox").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.I) || Input.GetKeyDown(KeyCode.Tab))
        {
            // Opening is refused while the pause menu has the game frozen or the inventory is
            // already up.
            if (!manager.gameIsPaused && !manager.inventoryActive)
            {
                OpenInventory();
                return;
            }
        }
        if (Input.GetKeyDown(KeyCode.I) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Tab))
        {
            // Closing is ignored in loot mode, so the player must leave through DisableLootBox.
            if (manager.inventoryActive && !lootMenuActive)
            {
                CloseInventory();
            }
        }
    }

    /// <summary>
    /// PauseMenu ignores Escape while inventoryActive is true, and clearing it only after a delay
    /// keeps the Escape press that closed the inventory from also opening the pause menu.
    /// </summary>
    private void enablePauseMenu()
    {
        manager.inventoryActive = false;
    }

    public void UpdateWeaponInInventory()
    {
        // Each slot copies both the sprite and the hover text of the weapon's current part, so
        // circuit, core and prism must all be set.
        circuitHolder.sprite = weapon.circuitObject.sprite;
        circuitHolder.gameObject.GetComponent<MouseOverText>().text = weapon.circuit.description;

        coreHolder.sprite = weapon.coreObject.sprite;
        coreHolder.gameObject.GetComponent<MouseOverText>().text = weapon.core.description;

        prismHolder.sprite = weapon.prismObject.sprite;
        prismHolder.gameObject.GetComponent<MouseOverText>().text = weapon.prism.description;
    }

    public void CloseInventory()
    {
        menuHolder.SetActive(false);
        manager.UnfreezeGame();
        mouseBoxObject.DisableBox();
        // Invoke runs on scaled time, which UnfreezeGame has just set back to 1, so the 0.1 s
        // delay does elapse.
        Invoke("enablePauseMenu", 0.1f);
    }

    void OpenInventory()
    {
        menuHolder.SetActive(true);
        manager.FreezeGame();
        manager.inventoryActive = true;
        UpdateWeaponInInventory();
    }

    public void EnableLootBox(Item loot)
    {
        OpenInventory();
        Vector2 currentPos = menuHolder.GetComponent<RectTransform>().anchoredPosition;
        // The menu moves to x = 150 to make room for the loot box, and DisableLootBox moves it
        // back to x = 0.
        currentPos.x = 150f;
        menuHolder.GetComponent<RectTransform>().anchoredPosition = currentPos;
        lootBox.SetActive(true);
        lootBox.transform.Find("LootSlot/Button").GetComponent<ItemBox>().item = loot;
        lootBox.transform.Find("LootSlot/Button").GetComponent<ItemBox>().UpdateLooks();
        lootMenuActive = true;
    }

    public void DisableLootBox()
    {
        lootBox.SetActive(false);
        Vector2 currentPos = menuHolder.GetComponent<RectTransform>().anchoredPosition;
        currentPos.x = 0f;
        menuHolder.GetComponent<RectTransform>().anchoredPosition = currentPos;
        CloseInventory();
        lootMenuActive = false;
    }
}
