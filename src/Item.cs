/*
 * Shared base for generated components: a luck value, sprite, name, description, tier and ability
 * points. GenerateStatPoints rolls the tier, points and sprite from luck. RandomlySplit then
 * shares those points among a subclass's stats.
 */
using UnityEngine;

public class Item : ScriptableObject
{
    public float luck = 10;
    public Sprite appearance;
    public string name;
    public string description;
    public int tier;
    public int abilityPoints;  

    public void GenerateStatPoints(int spriteIndex, int pointModifier)
    {
        // A luck of 10 gives a ratio of 1; a higher luck shrinks the thresholds below and shifts
        // rolls toward the higher tiers.
        float adjustedLuck = 10/luck;
        int rand = Random.Range(1, 100);
        Sprite[] sprites = Resources.LoadAll<Sprite>("Sprites/Items");

        if (rand >= (41*System.Math.Pow(adjustedLuck,0.9)) && rand <= (60*System.Math.Pow(adjustedLuck,0.8)))
        {
            tier = 2;
            // Points scale with pointModifier, so a modifier of 2 makes tier 2 worth 100.
            abilityPoints = 50 * pointModifier;
            appearance = sprites[spriteIndex+1];
        }
        else if (rand >= (61*System.Math.Pow(adjustedLuck,0.8)) && rand <= (80*System.Math.Pow(adjustedLuck,0.6)))
        {
            tier = 3;
            abilityPoints = 80 * pointModifier;
            appearance = sprites[spriteIndex+2];
        }
        else if (rand >= (81*System.Math.Pow(adjustedLuck,0.6)) && rand <= (95*System.Math.Pow(adjustedLuck,0.4)))
        {
            tier = 4;
            abilityPoints = 130 * pointModifier;
            appearance = sprites[spriteIndex+3];
        }
        else if (rand >= (96*System.Math.Pow(adjustedLuck,0.4)) && rand <= (100))
        {
            tier = 5;
            abilityPoints = 210 * pointModifier;
            appearance = sprites[spriteIndex+4];
        }
        else
        {
            tier = 1;
            abilityPoints = 30 * pointModifier;
            appearance = sprites[spriteIndex];
        }
    }

    // Function to randomly distribute points into the stats; returns number of points for each
    public int[] RandomlySplit(int numberOfStats, int pointsToDistribute)
    {
        // Cut points sit in an array with 0 and the total fixed at its ends, and random distinct
        // cuts are placed between them. The differences of the sorted cuts give parts that add up
        // to the total.
        int[] splitPoints = new int[numberOfStats+1];
        splitPoints[0] = 0;
        splitPoints[numberOfStats] = pointsToDistribute;
        for (int i = 1; i<numberOfStats; i++)
        {
            // The integer overload excludes pointsToDistribute, so a cut lies between 1 and the
            // total minus one.
            int randomNumber = Random.Range(1, pointsToDistribute);

            // A draw that repeats an existing cut is redrawn, so no part comes out as zero from a
            // duplicated cut.
            while (System.Array.Exists(splitPoints, element => element == randomNumber))
            {
                randomNumber = Random.Range(1, pointsToDistribute-1);
            }
            splitPoints[i] = randomNumber;
        }
        // Example: 2 stats and 30 points with a cut of 12 sort to [0, 12, 30], which gives parts
        // of 12 and 18.
        System.Array.Sort(splitPoints);

        int[] pointsPerStat = new int[numberOfStats];

        for (int i = 0; i<numberOfStats; i++)
        {
            pointsPerStat[i] = splitPoints[i+1]-splitPoints[i];
        }

        return pointsPerStat;
    }
}
