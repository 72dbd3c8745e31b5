/*
 * Rolls a prism's projectile stats. It sets base values, picks a projectile type from the types
 * array, spreads ability points over lifespan, count, speed and spread, and logs a description.
 * Weapon reads these fields in UpdateStats.
 */
using UnityEngine;

public class Prism : Item
{
    public string projectileType;
    public int projectileNumber;
    public float projectileSpeed;
    public float projectileLifespan;
    public float projectileSpread;

    public void init()
    {
        projectileNumber = 1;
        projectileSpeed = 1f;
        projectileLifespan = 0.5f;
        projectileSpread = 20;

        GenerateStatPoints(0, 2);
        string[] types = { "bullets" };
        // With one entry in types, Random.Range(0, 1) always returns 0, so the type is bullets.
        int typeIndex = Random.Range(0, types.Length);
        projectileType = types[typeIndex];


        if(projectileType == "beams")
        {
            int[] split = RandomlySplit(3, Mathf.RoundToInt(abilityPoints*0.75f));
            projectileLifespan = projectileLifespan + split[0]/5;
            projectileNumber = projectileNumber + Mathf.RoundToInt(split[1] / 10);
            projectileSpread = projectileSpread - split[2]/10;

            projectileSpeed = 0f;
        }
        else
        {
            // Four shares, used in order for lifespan, count, speed and spread.
            int[] split = RandomlySplit(4, abilityPoints);
            projectileLifespan = projectileLifespan + split[0] / 5;
            projectileNumber = projectileNumber + Mathf.RoundToInt(split[1] / 5);
            projectileSpeed = projectileSpeed + split[2];
            // Points lower the spread, which can drop below zero; Weapon clamps a negative spread
            // to zero.
            projectileSpread = projectileSpread - split[3] / 2;
        }

        name = "Default Prism";
        description = name + " is a tier " + tier + " component that shoots " + projectileNumber + " " + projectileType + " at a time. These " + projectileType + " travel at " + projectileSpeed + " units per second, last for " + projectileLifespan + " seconds, and have a spread of " + projectileSpread + " degrees.";
        Debug.Log(description);

    }
}
