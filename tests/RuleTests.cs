/*
 * Checks the rules the job tests rest on: how parts roll their tier, sprite and points, how points
 * are split among stats, the weapon's cooldown and energy limit, projectile hits on dead and
 * living enemies, and how the inventory and the pause menu block each other. Like the job tests,
 * these inherit Play's reset and drive scenes through Game.Run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void PartRollsTakeTheirTiersSpriteAndPoints()
    {
        // Base points for tiers 1 to 5; prisms get twice these.
        int[] points = { 30, 50, 80, 130, 210 };
        var tiers = new HashSet<int>();
        // The sprite name is the two-digit index firstSprite + tier - 1, so a tier 3 core is "07"
        // and a tier 5 circuit is "14". A tier 4 prism has 130 * 2 = 260 points.
        void Check(Item item, int firstSprite, int modifier)
        {
            Assert.Equal((firstSprite + item.tier - 1).ToString("00"), item.appearance.name);
            Assert.Equal(points[item.tier - 1] * modifier, item.abilityPoints);
            tiers.Add(item.tier);
        }
        // Over these 200 seeds, each of the five tiers is rolled at least once.
        for (int seed = 0; seed < 200; seed++)
        {
            UnityEngine.Random.InitState(seed);
            Core core = ScriptableObject.CreateInstance<Core>();
            core.init();
            Check(core, 5, 1);
            Circuits circuit = ScriptableObject.CreateInstance<Circuits>();
            circuit.init();
            Check(circuit, 10, 1);
            Prism prism = ScriptableObject.CreateInstance<Prism>();
            prism.init();
            Check(prism, 0, 2);
        }
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, tiers.OrderBy(t => t));
    }

    [Fact]
    public void RandomSplitGivesEveryStatPointsAndKeepsTheTotal()
    {
        Item item = ScriptableObject.CreateInstance<Item>();
        for (int seed = 0; seed < 100; seed++)
        {
            UnityEngine.Random.InitState(seed);
            // (3, 4) is the tight case: all three stats need a point each, so only one of them can
            // get two.
            foreach ((int stats, int total) in new[] { (2, 30), (4, 60), (3, 4) })
            {
                int[] split = item.RandomlySplit(stats, total);
                Assert.Equal(stats, split.Length);
                Assert.All(split, p => Assert.True(p > 0));
                Assert.Equal(total, split.Sum());
            }
        }
    }

    [Fact]
    public void WeaponWaitsForItsCooldownAndEnoughEnergy()
    {
        QuietLevel();
        Weapon weapon = Get<Weapon>("Weapon");
        // Power is set so that each shot is expected to cost 40 percent of capacity. With no
        // recharge and shots that live 100 seconds, energy only falls and projectiles only
        // accumulate.
        weapon.circuit.power = weapon.core.capacity * 40 / weapon.prism.projectileNumber;
        weapon.core.rechargeRate = 0;
        weapon.prism.projectileLifespan = 100;
        weapon.UpdateStats();
        // The first volley waits out the cooldown of 50 / fireRate frames. Holding Fire1 for 200
        // more frames adds only one more volley, since the remaining 20 percent is less than the
        // cost of a shot.
        Run("mouse 800 300", $"frames {(int)(50 / weapon.fireRate)} Fire1");
        Assert.Equal(weapon.projectilesPerShot, Count("Projectile(Clone)"));
        Run("frames 200 Fire1");
        Assert.Equal(2 * weapon.projectilesPerShot, Count("Projectile(Clone)"));
        Assert.Equal(0.2f * weapon.energyCapacity, Get<Slider>("Energybar Slider").value, 3);
    }

    [Fact]
    public void ProjectilePassesThroughADeadEnemyAndStopsAtALivingOne()
    {
        QuietLevel();
        GameObject dead = Enemy(4, 0), living = Enemy(-4, 0);
        Run("frames 1");
        // A projectile placed on a dead enemy carries on. Moved onto a living one, it is destroyed
        // and takes 50 of that enemy's 300 health.
        dead.GetComponent<combatManager>().TakeDamage(1000);
        GameObject shot = Object.Instantiate(Get<Weapon>("Weapon").projectilePrefab, dead.transform.position, Quaternion.identity);
        shot.GetComponent<Projectile>().lifespan = 10;
        shot.GetComponent<Projectile>().damage = 50;
        Run("frames 1");
        Assert.Equal(1, Count("Projectile(Clone)"));
        shot.transform.position = living.transform.position;
        Run("frames 1");
        Assert.Equal(0, Count("Projectile(Clone)"));
        Assert.Equal(250, living.transform.Find("Healthbar Canvas/Healthbar Slider").GetComponent<Slider>().value);
    }

    [Fact]
    public void InventoryAndPauseMenuKeepOutOfEachOther()
    {
        Game.Start(2);
        Run("frames 1", "frames 1 Escape", "frames 1 I");
        Assert.False(Find("Menu Holder").activeSelf);
        Run("frames 1 Escape", "frames 1 I", "frames 1 Escape");
        Assert.False(Find("Pause Menu/Menu").activeSelf || manager.gameIsPaused);

        // Hovering over the empty slot shows no mouse box. While a loot box is open, none of I,
        // Tab or Escape closes the menu.
        Run("frames 6", "frames 1 I", "hover 2x3/Slot");
        Assert.False(Find("MouseManager/MouseBox").activeSelf);
        Core loot = ScriptableObject.CreateInstance<Core>();
        loot.init();
        Get<InventoryMenu>("Inventory Menu").EnableLootBox(loot);
        Run("frames 1 I", "frames 1 Tab", "frames 1 Escape");
        Assert.True(Find("Menu Holder").activeSelf && Find("LootBox").activeSelf);
    }
}
