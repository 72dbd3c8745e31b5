/*
 * Decides a chest's quality when it spawns and hands out one random component when the player
 * touches it. Start rolls a number against luck-scaled bands, raises luck by the band's bonus and
 * picks the matching chest sprite. On contact with the player, one of three component types is
 * built with that raised luck, passed to the inventory's loot box, and the chest's parent object
 * is destroyed. Start must run before any trigger because the inventory reference is looked up
 * there.
 */
using UnityEngine;

public class Chest : MonoBehaviour
{
    public int luck;
    private int spriteIndex = 15;
    private InventoryMenu inventory;

    // Start is called before the first frame update
    void Start()
    {
        inventory = GameObject.Find("Inventory Menu").GetComponent<InventoryMenu>();
        Debug.Log("Chest spawned");
        // Higher luck gives a smaller adjustedLuck, which lowers the band thresholds below. At
        // luck 10 the ratio is 1, so the bands are exactly 41–60, 61–80, 81–95 and 96–100.
        float adjustedLuck = 10f/luck;
        // The integer overload excludes its upper bound, so rand runs from 1 to 99.
        int rand = Random.Range(1, 100);
        // Indices spriteIndex to spriteIndex+4 (15 to 19) are read, so the folder must hold at
        // least 20 sprites.
        Sprite[] sprites = Resources.LoadAll<Sprite>("Sprites/Items");

        // Example at luck 20: adjustedLuck is 0.5, so this band becomes about 22.0 to 34.5 and a
        // roll of 30 adds 2 luck.
        if (rand >= (41*System.Math.Pow(adjustedLuck,0.9)) && rand <= (60*System.Math.Pow(adjustedLuck,0.8)))
        {
            luck += 2;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[spriteIndex+1];
        }
        else if (rand >= (61*System.Math.Pow(adjustedLuck,0.8)) && rand <= (80*System.Math.Pow(adjustedLuck,0.6)))
        {
            luck += 4;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[spriteIndex+2];
        }
        else if (rand >= (81*System.Math.Pow(adjustedLuck,0.6)) && rand <= (95*System.Math.Pow(adjustedLuck,0.4)))
        {
            luck += 6;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[spriteIndex+3];
        }
        else if (rand >= (96*System.Math.Pow(adjustedLuck,0.4)) && rand <= (100))
        {
            luck += 8;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[spriteIndex+4];
        }
        else
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[spriteIndex];
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag != "Player")
        {
            return;
        }
        Item componentGenerated = ScriptableObject.CreateInstance<Item>();
        string[] availableComponents = new string[] {"Circuit", "Core", "Prism"};
        // The integer Random.Range excludes its maximum, so the index is 0, 1 or 2 and all three
        // types can be picked.
        string lootType = availableComponents[Random.Range(0, availableComponents.Length)];

        if (lootType == "Circuit")
        {
            componentGenerated = MakeCircuit();
        }
        else if (lootType == "Core")
        {
            componentGenerated = MakeCore();
        }
        else if (lootType == "Prism")
        {
            componentGenerated = MakePrism();
        }
        inventory.EnableLootBox(componentGenerated);
        Debug.Log("Picked up component with description: " + componentGenerated.description);

        // The parent is destroyed rather than this object, so the chest is expected to sit under a
        // parent.
        Destroy(this.gameObject.transform.parent.gameObject);
    }

    private Circuits MakeCircuit()
    {
        Circuits newCircuit = ScriptableObject.CreateInstance<Circuits>();
        newCircuit.luck = luck;
        newCircuit.init();
        return newCircuit;
    }

    private Core MakeCore()
    {
        Core newCore = ScriptableObject.CreateInstance<Core>();
        newCore.luck = luck;
        newCore.init();
        return newCore;
    }
        
    private Prism MakePrism()
    {
        Prism newPrism = ScriptableObject.CreateInstance<Prism>();
        newPrism.luck = luck;
        newPrism.init();
        return newPrism;
    }
}
