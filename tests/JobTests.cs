/*
 * Runs whole game scenes with Game.Start, given a scene index, and Run, given text commands, then
 * reads results back from the scene by object path. Each test inherits Play's reset, so statics,
 * the save folder and the random seed of 7 start fresh, and outcomes such as how many chests drop
 * depend on that seed. Command lines step frames with keys held ("frames 20 W A"), place the
 * mouse, hover over a path, drag one path onto another, or click a button by path. The timing
 * checks count each frame as 0.02 seconds of game time.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, each through the example's own scenes and commands.</summary>
public class JobTests : Play
{
    [Fact]
    public void LevelRollsTheWeaponsThreeParts()
    {
        // Console output is captured before the scene starts, because the descriptions of the
        // rolled parts are written to it by the first frame.
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Game.Start(2);
        Run("frames 1");
        Weapon weapon = Get<Weapon>("Weapon");
        Assert.Contains(weapon.core.description, log.ToString());
        Assert.Contains(weapon.circuit.description, log.ToString());
        Assert.Contains(weapon.prism.description, log.ToString());
        // Each rolled part's sprite must also appear on its own child renderer under
        // WeaponSprites.
        Assert.Same(weapon.core.appearance, Get<SpriteRenderer>("WeaponSprites/Core").sprite);
        Assert.Same(weapon.prism.appearance, Get<SpriteRenderer>("WeaponSprites/Prism").sprite);
        Assert.Same(weapon.circuit.appearance, Get<SpriteRenderer>("WeaponSprites/Circuit").sprite);
    }

    [Fact]
    public void KeysMoveThePlayerAndTheCameraFollows()
    {
        Game.Start(1);
        // Holding W and A together moves the player up and to the left of the origin.
        Run("frames 20 W A");
        Vector3 player = Find("Player").transform.position, camera = Find("Main Camera").transform.position;
        Assert.True(player.x < -0.5f && player.y > 0.5f);
        Assert.Equal((player.x, player.y), (camera.x, camera.y));
    }

    [Fact]
    public void MouseTurnsThePivotAndFlipsThePlayer()
    {
        Game.Start(2);
        // With the mouse at x = 0 the pivot points at 180 degrees and the player flips to face
        // left. At (800, 600) the expected angle is about 36.87 degrees, the angle whose tangent
        // is 3/4, and the player is unflipped.
        Run("mouse 0 300", "frames 1");
        Assert.Equal(180, Find("Pivot").transform.eulerAngles.z, 1f);
        Assert.True(Get<SpriteRenderer>("Player").flipX);
        Run("mouse 800 600", "frames 1");
        Assert.Equal(36.87f, Find("Pivot").transform.eulerAngles.z, 1f);
        Assert.False(Get<SpriteRenderer>("Player").flipX);
    }

    [Fact]
    public void FiringSpendsEnergyWhichRechargesAndShotsExpire()
    {
        QuietLevel();
        Weapon weapon = Get<Weapon>("Weapon");
        Slider energy = Get<Slider>("Energybar Slider");
        // One frame with Fire1 held fires one volley, so the number of projectiles equals
        // projectilesPerShot.
        Run("mouse 800 300", "frames 1 Fire1");
        Assert.Equal(weapon.projectilesPerShot, Count("Projectile(Clone)"));
        // A volley costs projectiles times damage over 100. For example, 3 projectiles of 20
        // damage cost 0.6. After the firing frame, one 0.02 second step of recharge has already
        // been added back.
        float cost = weapon.projectilesPerShot * weapon.damage / 100f;
        Assert.Equal(weapon.energyCapacity - cost + weapon.energyRechargeRate * 0.02f, energy.value, 3);
        // Waits until the shots have expired and the spent energy has recharged, plus two frames
        // of margin. For example, a lifespan of 1.5 and a cost of 0.6 at rate 0.5 give max(1.5,
        // 1.2) / 0.02 = 75, plus 2, so 77 frames.
        Run($"frames {(int)(Math.Max(weapon.lifespan, cost / weapon.energyRechargeRate) / 0.02f) + 2}");
        Assert.Equal(0, Count("Projectile(Clone)"));
        Assert.Equal(weapon.energyCapacity, energy.value);
    }

    [Fact]
    public void ProjectilesAndTheBlockHurtEnemies()
    {
        QuietLevel();
        Weapon weapon = Get<Weapon>("Weapon");
        // The enemy is placed to the right of the player, in the line of fire of a mouse at (800,
        // 300).
        GameObject target = Enemy(2.5f, 0);
        Run("mouse 800 300", "frames 1 Fire1", "frames 5");
        Slider bar = target.transform.Find("Healthbar Canvas/Healthbar Slider").GetComponent<Slider>();
        Assert.True(bar.gameObject.activeSelf);
        // Enemies start at 300 health, so one hit leaves at most 300 minus the weapon's damage and
        // makes the health bar visible.
        Assert.InRange(bar.value, 0, 300 - weapon.damage);
        // Holding fire for 300 more frames kills it.
        Run("frames 300 Fire1");
        Assert.Equal(0, Count("Enemy(Clone)"));

        // An enemy placed at (0, -4.2) loses 25 of its 300 health within 20 frames without any
        // shot being fired.
        GameObject bumper = Enemy(0, -4.2f);
        Run("frames 20");
        Assert.Equal(275, bumper.transform.Find("Healthbar Canvas/Healthbar Slider").GetComponent<Slider>().value);
    }

    [Fact]
    public void TimerShowsTimeAndStartsSpawnsOffScreenThatChase()
    {
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Game.Start(2);
        // By the first frame, starting the level has spawned one enemy.
        Run("frames 1");
        GameObject enemy = Find("Enemy(Clone)");
        Vector3 spawn = enemy.transform.position;
        // The spawn point lies outside the box of ±6.67 by ±5 around the origin.
        Assert.True(Math.Abs(spawn.x) > 6.67f || Math.Abs(spawn.y) > 5f);
        // With x scaled by 40/3 and y by 10, the spawn's angle comes out as a whole number of
        // degrees.
        double degrees = Math.Atan2(spawn.y / 10, spawn.x / (40 / 3f)) * Mathf.Rad2Deg;
        Assert.Equal(Math.Round(degrees), degrees, 0.01);
        // A second enemy, mirrored across the y axis, checks the flip on the other side of the
        // player.
        GameObject mirrored = Enemy(-spawn.x, spawn.y);
        Run("frames 50");
        // 51 frames of 0.02 seconds give the timer text 1.02.
        Assert.Equal("1.02", Get<TextMeshProUGUI>("Timer").text);
        Vector3 player = Find("Player").transform.position;
        // The first enemy has moved closer to the player. Each chaser's sprite is flipped exactly
        // when it stands left of the player.
        Assert.True(Vector2.Distance(enemy.transform.position, player) < Vector2.Distance(spawn, player));
        foreach (GameObject chaser in new[] { enemy, mirrored })
            Assert.Equal(chaser.transform.position.x < player.x, chaser.GetComponent<SpriteRenderer>().flipX);
        Run("frames 250");
        // After 300 more frames, the log reports two spawned enemies.
        Assert.Contains("Enemies Spawned: 2", log.ToString());
    }

    [Fact]
    public void TouchingEnemyHurtsOncePerIntervalAndDeathSavesTheRun()
    {
        QuietLevel();
        // Placed 0.9 to the right of the player at the origin, the enemy touches the player at
        // once.
        Enemy(0.9f, 0);
        Slider health = Get<Slider>("Healthbar Slider");
        Run("frames 2");
        // The first touch costs 10 of the 100 health. There is no second hit 45 frames later, but
        // one comes within 10 more, so the repeat falls between frame 47 and frame 57.
        Assert.Equal(90, health.value);
        Run("frames 45");
        Assert.Equal(90, health.value);
        Run("frames 10");
        Assert.Equal(80, health.value);
        // Continued contact kills the player, which returns the game to scene 1 and writes the run
        // to user.score. The saved line ends with the value 1.
        Run("frames 500");
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        string saved = File.ReadAllText(Application.persistentDataPath + "/user.score");
        Assert.EndsWith(" 1\n", saved);
    }

    [Fact]
    public void KilledEnemyDropsAChestThatOpensTheLoot()
    {
        QuietLevel();
        Run("frames 150");
        GameObject[] killed = { Enemy(5, 0), Enemy(-5, 0) };
        Run("frames 1");
        // Under the fixed seed, killing both enemies leaves exactly one chest, and its box sprite
        // is named 15 to 19.
        foreach (GameObject enemy in killed) enemy.GetComponent<combatManager>().TakeDamage(1000);
        Run("frames 1");
        Assert.Equal(1, Count("Chest(Clone)"));
        Assert.Matches("^1[5-9]$", Get<SpriteRenderer>("Chest(Clone)/Box").sprite.name);
        // A later enemy at the chest's spot does not add a second chest.
        Enemy(5, 0);
        Run("frames 1");
        Assert.Equal(1, Count("Chest(Clone)"));
        // Moving the player onto the chest removes it, opens the loot box inside the menu and sets
        // the time scale to 0.
        Find("Player").transform.position = new Vector3(5, 0.2f);
        Run("frames 1");
        Assert.Equal(0, Count("Chest(Clone)"));
        Assert.True(Find("LootBox").activeSelf && Find("Menu Holder").activeSelf);
        Assert.Equal(0, Time.timeScale);
        // The loot slot's hover text is the rolled item's description.
        Item loot = Get<ItemBox>("LootSlot/Button").item;
        Assert.Equal(loot.description, Get<MouseOverText>("LootSlot/Button").text);
    }

    [Fact]
    public void InventoryOpensFrozenWithThePartsAndCloses()
    {
        Game.Start(2);
        Run("frames 1", "frames 1 I");
        Weapon weapon = Get<Weapon>("Weapon");
        Assert.True(Find("Menu Holder").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Same(weapon.core.appearance, Get<Image>("2x3/Core").sprite);
        Assert.Equal(weapon.prism.description, Get<MouseOverText>("2x3/Prism").text);
        // Hovering over a part fills MouseText and shows the mouse box.
        Run("hover 2x3/Circuit");
        Assert.Equal(weapon.circuit.description, Get<TextMeshProUGUI>("MouseText").text);
        Assert.True(Find("MouseManager/MouseBox").activeSelf);
        // Each of I, Tab and Escape closes the menu and restores the time scale. After a six frame
        // wait, Tab reopens the menu.
        foreach (string key in new[] { "I", "Tab", "Escape" })
        {
            Run($"frames 1 {key}");
            Assert.False(Find("Menu Holder").activeSelf);
            Assert.Equal(1, Time.timeScale);
            Run("frames 6", "frames 1 Tab");
            Assert.True(Find("Menu Holder").activeSelf);
        }
    }

    [Fact]
    public void DraggingSwapsPartsAndItemsAndDiscardCloses()
    {
        Game.Start(2);
        Run("frames 1");
        // A rolled core is offered through the loot box.
        Core loot = ScriptableObject.CreateInstance<Core>();
        loot.init();
        Get<InventoryMenu>("Inventory Menu").EnableLootBox(loot);
        Weapon weapon = Get<Weapon>("Weapon");
        Core old = weapon.core;
        // Dragging the loot onto the core slot equips it: energy capacity, the weapon sprite and
        // the hover text all follow the new core, and the old core moves into the loot slot.
        Run("drag LootSlot/Button > 2x3/Core");
        Assert.Same(loot, weapon.core);
        Assert.Equal(loot.capacity, weapon.energyCapacity);
        Assert.Same(loot.appearance, Get<SpriteRenderer>("WeaponSprites/Core").sprite);
        Assert.Equal(loot.description, Get<MouseOverText>("2x3/Core").text);
        Assert.Same(old, Get<ItemBox>("LootSlot/Button").item);
        // Moving the old core on into the empty inventory slot leaves the loot button empty and
        // fully transparent.
        Run("drag LootSlot/Button > 2x3/Slot");
        Assert.Same(old, Get<ItemBox>("2x3/Slot").item);
        Assert.Equal(old.description, Get<MouseOverText>("2x3/Slot").text);
        Assert.Null(Get<ItemBox>("LootSlot/Button").item);
        Assert.Equal(0, Get<Image>("LootSlot/Button").color.a);
        // Discard closes both the loot box and the menu and restores the time scale.
        Run("click Discard");
        Assert.False(Find("LootBox").activeSelf || Find("Menu Holder").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EscapePausesAndResumesAndMainMenuUnpauses()
    {
        Game.Start(2);
        // Escape toggles the pause menu and the time scale. The Resume button then unpauses just
        // as Escape does.
        Run("frames 1", "frames 1 Escape");
        Assert.True(Find("Pause Menu/Menu").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Run("frames 1 Escape");
        Assert.False(Find("Pause Menu/Menu").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Run("frames 1 Escape", "click Resume");
        Assert.False(Find("Pause Menu/Menu").activeSelf || manager.gameIsPaused);
        // Main Menu loads scene 0 and leaves the game unpaused at time scale 1.
        Run("frames 1 Escape", "click Main Menu", "frames 1");
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.False(manager.gameIsPaused);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MenuListsTheFiveLongestRuns()
    {
        Game.Start(0);
        Run("frames 1");
        Assert.Contains("No scores found!", Get<TextMeshProUGUI>("Scores").text);
        // Six runs are saved after the first start. The menu lists only the five longest, longest
        // first, so 10 is left out.
        foreach (float time in new[] { 30f, 50f, 10f, 70f, 20f, 60f }) Scores.SaveScore(time, 1);
        Game.Start(0);
        Run("frames 1");
        string[] rows = Get<TextMeshProUGUI>("Scores").text.Split('\n', StringSplitOptions.RemoveEmptyEntries);
        // The first row is skipped as a heading, and each time is read from the third
        // tab-separated field.
        Assert.Equal(new[] { "70", "60", "50", "30", "20" }, rows.Skip(1).Select(r => r.Split('\t')[2]));
    }

    [Fact]
    public void ButtonsAndTheTeleporterMoveBetweenScenes()
    {
        Game.Start(0);
        // Play loads scene 1, 60 frames of W reach scene 2, and the pause menu's Soulspace button
        // returns to scene 1.
        Run("frames 1", "click Menu/Play");
        Assert.Equal("1", Scene());
        Run("frames 60 W");
        Assert.Equal("2", Scene());
        Run("frames 1 Escape", "click Soulspace", "frames 10 W");
        Assert.Equal("1", Scene());
        // Back in scene 1, holding W moves the player upward.
        Assert.True(Find("Player").transform.position.y > 0.1f);
        bool quit = false;
        // The Quit button is expected to raise Application.quitting.
        Application.quitting += () => quit = true;
        Game.Start(0);
        Run("frames 1", "click Menu/Quit");
        Assert.True(quit);
    }

    [Fact]
    public void TouchedCharacterGivesThePlayerItsSpriteIntoTheLevel()
    {
        Game.Start(1);
        // Walking left, then up, touches the character whose sprite is named Gunner. The player
        // keeps that sprite after reaching scene 2.
        Run("frames 30 A", "frames 10 W");
        Assert.Equal("Gunner", Get<SpriteRenderer>("Player").sprite.name);
        Run("frames 60 W D");
        Assert.Equal("2", Scene());
        Run("frames 1");
        Assert.Equal("Gunner", Get<SpriteRenderer>("Player").sprite.name);
    }

    /// <summary>
    /// Returns the active scene's build index as text.
    /// </summary>
    static string Scene() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex.ToString();
}
