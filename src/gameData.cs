/*
 * Static player sprite that Pivot applies to the player when set.
 */
using UnityEngine;

public static class gameData
{
    public static Sprite playerSprite; 
}
