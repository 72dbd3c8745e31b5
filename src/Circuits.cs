/*
 * Builds a circuit component whose fire rate and power start at 1 and are raised by a random split
 * of the tier's ability points.
 */
using UnityEngine;

public class Circuits : Item
{
    // Generating vars
    public float fireRate;
    public float power;

    public void init()
    {
        fireRate = 1;
        power = 1;
        // Sprite base index 10 and point modifier 1, so tier 1 gives 30 points and tier 5 gives
        // 210.
        GenerateStatPoints(10, 1);
        int[] splitPts = RandomlySplit(2, abilityPoints);
        // Integer division happens before the float add, so 33 points add 6, not 6.6.
        fireRate += splitPts[0]/5;
        power += splitPts[1]*5;

        name = "Default circuit";
        description = name + " is a tier " + tier.ToString() + " component with stats of " 
                    + fireRate.ToString() + " shots per second and with a damage rating of " + power.ToString() + ".";
        Debug.Log(description);
    }
}
