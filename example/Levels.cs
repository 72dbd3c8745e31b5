/*
 * Builds each scene's objects in code, giving them the names, hierarchy, components and field
 * values that the scripts and the host's path lookups expect. Build picks one of three layouts by
 * scene index. Menu, Hub and Level all go through Make, which creates an object with its
 * components and places it under a parent. The hub and the level share Player and PauseMenu.
 * Enemy, Projectile and Chest are taken out of the scene with Host.Prefab, so they exist only as
 * templates that scripts copy.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects that each scene holds, with the names, children and inspector values the
/// scripts look up: 0 the main menu, 1 the hub, 2 a level.
/// </summary>
public static class Levels
{
    /// <summary>
    /// One sprite object shared by the player in every scene, so the player shows the name "Player"
    /// wherever it is built.
    /// </summary>
    static readonly Sprite playerLook = new Sprite { name = "Player" };

    /// <summary>
    /// Any index other than 0 or 1 builds a level, so 2, 5 and -1 all give the same scene.
    /// </summary>
    public static void Build(int scene)
    {
        if (scene == 0) Menu();
        else if (scene == 1) Hub();
        else Level();
    }

    static void Menu()
    {
        // Make returns the GameObject; the Scenes component is fetched so the two buttons can bind
        // its methods directly.
        Scenes scenes = Make("Menu", null, 0, 0, typeof(Scenes)).GetComponent<Scenes>();
        Button(scenes.transform, "Play", scenes.NextLevel);
        Button(scenes.transform, "Quit", scenes.ExitGame);
        Make("Scores", null, 0, 0, typeof(TextMeshProUGUI), typeof(DisplayScores));
    }

    static void Hub()
    {
        Player();
        // Each tuple gives a character's name and x; both stand at y 1, six units apart.
        foreach ((string name, float x) in new[] { ("Gunner", -3f), ("Medic", 3f) })
        {
            GameObject character = Make(name, null, x, 1, typeof(SpriteRenderer), typeof(Collider2D), typeof(changeCharacter));
            character.GetComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        }
        // The teleporter is a trigger, so in the host's physics overlapping it sends
        // OnTriggerEnter2D once instead of collision calls every step.
        GameObject teleporter = Make("Teleporter", null, 0, 4, typeof(Collider2D), typeof(Teleporter));
        teleporter.GetComponent<Collider2D>().isTrigger = true;
        teleporter.GetComponent<Teleporter>().levelChange = 1;
        PauseMenu();
    }

    static void Level()
    {
        manager manager = Make("Manager", null, 0, 0, typeof(manager)).GetComponent<manager>();
        manager.enemy = Enemy();
        manager.spawnRate = 1;
        manager.rateIncreaseInterval = 5;
        manager.spawnScaling = 1;
        manager.chestDropInt = 3;

        // Only the level's player gets a playerCombatManager; the hub's player built by the same
        // Player method has none.
        GameObject player = Player();
        player.AddComponent<playerCombatManager>().maxHealthPoints = 100;
        // Positions are local: the weapon sits 0.5 from the pivot and the fire point another 0.5
        // beyond it, rotated -90 degrees.
        GameObject pivot = Make("Pivot", player.transform, 0, 0, typeof(Pivot));
        GameObject weapon = Make("Weapon", pivot.transform, 0.5f, 0, typeof(Weapon));
        Make("FirePoint", weapon.transform, 0.5f, 0).transform.rotation = Quaternion.Euler(0, 0, -90);
        GameObject parts = Make("WeaponSprites", weapon.transform);
        foreach (string part in new[] { "Core", "Prism", "Circuit" }) Make(part, parts.transform, 0, 0, typeof(SpriteRenderer));
        // Removed from the scene, so the projectile template is never updated or collided, and
        // only its copies act.
        GameObject projectile = Host.Prefab(Make("Projectile", null, 0, 0, typeof(Rigidbody2D), typeof(Collider2D), typeof(Projectile)));
        // With radius 0.3 and a trigger collider, a projectile copy hits anything whose circle it
        // enters without pushing solid-contact calls.
        projectile.GetComponent<Collider2D>().radius = 0.3f;
        projectile.GetComponent<Collider2D>().isTrigger = true;
        weapon.GetComponent<Weapon>().projectilePrefab = projectile;

        GameObject ui = Make("Player UI");
        Make("Healthbar Slider", ui.transform, 0, 0, typeof(Slider));
        Make("Energybar Slider", ui.transform, 0, 0, typeof(Slider));
        Make("Timer", ui.transform, 0, 0, typeof(TextMeshProUGUI), typeof(Timer));

        InventoryMenu inventory = Make("Inventory Menu", null, 0, 0, typeof(InventoryMenu)).GetComponent<InventoryMenu>();
        // The grid is nested under Menu Holder, so the status line's "Inventory Menu/Menu Holder"
        // lookup reports whether the grid's parent is active.
        GameObject grid = Make("2x3", Make("Menu Holder", inventory.transform, 0, 0, typeof(RectTransform)).transform);
        foreach (string part in new[] { "Circuit", "Prism", "Core" }) Make(part, grid.transform, 0, 0, typeof(Image), typeof(MouseOverText), typeof(SwapComponent));
        Make("Slot", grid.transform, 0, 0, typeof(RectTransform), typeof(Image), typeof(MouseOverText), typeof(ItemBox));
        GameObject lootBox = Make("LootBox", inventory.transform);
        Make("Button", Make("LootSlot", lootBox.transform).transform, 0, 0, typeof(RectTransform), typeof(Image), typeof(MouseOverText), typeof(ItemBox));
        Button(lootBox.transform, "Discard", inventory.DisableLootBox);
        // Deactivated after its Discard button is made, so the button exists but cannot be clicked
        // until the loot box is shown.
        lootBox.SetActive(false);

        // Status reads the tooltip through the path "MouseManager/MouseBox/MouseText", so these
        // three names must stay as they are.
        GameObject mouseBox = Make("MouseBox", Make("MouseManager", null, 0, 0, typeof(MouseBox)).transform);
        Make("MouseText", mouseBox.transform, 0, 0, typeof(TextMeshProUGUI));
        mouseBox.SetActive(false);

        PauseMenu();
        // The block at (0,-3) is solid, not a trigger; with both default radii of 0.5, the player
        // at the origin must move down more than 2 units before it touches.
        Make("Block", null, 0, -3, typeof(Collider2D), typeof(dealDamage)).GetComponent<dealDamage>().damage = 25;
    }

    /// <summary>The player and the camera that follows it, as the hub and a level hold them.</summary>
    static GameObject Player()
    {
        GameObject player = Make("Player", null, 0, 0, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Collider2D), typeof(playerMove));
        // The tag lets Status find the player through FindGameObjectWithTag.
        player.tag = "Player";
        player.GetComponent<SpriteRenderer>().sprite = playerLook;
        player.GetComponent<Rigidbody2D>().drag = 10;
        player.GetComponent<playerMove>().moveSpeed = 2000;

        GameObject camera = Make("Main Camera", null, 0, 0, typeof(Camera), typeof(followPlayerCam));
        // The MainCamera tag is what Camera.main searches for.
        camera.tag = "MainCamera";
        camera.GetComponent<followPlayerCam>().Player = player;
        return player;
    }

    static void PauseMenu()
    {
        // Scenes sits beside PauseMenu so the Soulspace button can call its method; the Main Menu
        // button calls a static method instead.
        GameObject pause = Make("Pause Menu", null, 0, 0, typeof(PauseMenu), typeof(Scenes));
        GameObject menu = Make("Menu", pause.transform);
        pause.GetComponent<PauseMenu>().menu = menu;
        Button(menu.transform, "Resume", pause.GetComponent<PauseMenu>().Resume);
        Button(menu.transform, "Main Menu", ManageScenes.BackToMainMenu);
        Button(menu.transform, "Soulspace", pause.GetComponent<Scenes>().BackToSoulspace);
        // Hidden after its buttons exist; the PauseMenu script holds the reference needed to show
        // it again.
        menu.SetActive(false);
    }

    static GameObject Enemy()
    {
        GameObject enemy = Host.Prefab(Make("Enemy", null, 0, 0, typeof(RectTransform), typeof(SpriteRenderer), typeof(Rigidbody2D),
            typeof(Collider2D), typeof(enemyMove), typeof(combatManager)));
        enemy.tag = "Enemy";
        enemy.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "Enemy" };
        enemy.GetComponent<Rigidbody2D>().drag = 5;
        enemy.GetComponent<enemyMove>().speed = 800;
        combatManager combat = enemy.GetComponent<combatManager>();
        combat.maxHealthPoints = 300;
        combat.damage = 10;
        combat.damageInterval = 1;
        // The enemy's health bar sits 0.7 above it inside its own canvas child, so every enemy
        // copy carries its own bar.
        Make("Healthbar Slider", Make("Healthbar Canvas", enemy.transform).transform, 0, 0.7f, typeof(Slider));

        // The chest template is its root object; the trigger and the Chest script live on its Box
        // child.
        GameObject chest = Host.Prefab(Make("Chest"));
        GameObject box = Make("Box", chest.transform, 0, 0, typeof(SpriteRenderer), typeof(Collider2D), typeof(Chest));
        box.GetComponent<Collider2D>().isTrigger = true;
        box.GetComponent<Chest>().luck = 10;
        combat.chest = chest;
        return enemy;
    }

    /// <summary>
    /// The position is set after parenting, so x and y are always local to the parent, or to the
    /// world when there is none.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, params Type[] parts)
    {
        GameObject made = new GameObject(name, parts);
        if (parent != null) made.transform.SetParent(parent);
        made.transform.localPosition = new Vector3(x, y);
        return made;
    }

    /// <summary>
    /// The stub Button's onClick is a plain Action, which Host.Click invokes when the button is
    /// active.
    /// </summary>
    static void Button(Transform parent, string name, Action onClick) => Make(name, parent).AddComponent<Button>().onClick = onClick;
}
