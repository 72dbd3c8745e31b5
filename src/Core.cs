/*
 * Rolls a core's energy stats: fixed base capacity and recharge, plus two shares of the ability
 * points from RandomlySplit, then logs a description.
 */
using UnityEngine;

public class Core : Item
{
    public float capacity;
    public float rechargeRate;

    public void init()
    {
        capacity = 25;
        rechargeRate = 2.5f;
        GenerateStatPoints(5, 1);

        int[] split = RandomlySplit(2, abilityPoints);
        // Example: split [3, 3] gives capacity 25 + 6 = 31 and recharge 2.5 + 3/1.5 = 4.5 per
        // second.
        capacity = capacity + split[0] * 2;
        rechargeRate = rechargeRate + split[1]/1.5f;

        name = "Default Core";
        description = name + " is a tier " + tier + " component with stats of " + capacity + " energy and a recharge rate of " + rechargeRate + " per second.";
        Debug.Log(description);
    }
}
