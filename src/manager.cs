/*
 * Holds the static pause and inventory flags that other scripts read and set, and runs timed enemy
 * spawning and the chest drop throttle. FreezeGame and UnfreezeGame change the time scale together
 * with gameIsPaused. StartEnemySpawns must be called before any enemies appear.
 */
using UnityEngine;

public class manager : MonoBehaviour
{
    public GameObject enemy;
    public float spawnRate;
    public float rateIncreaseInterval;
    public float spawnScaling;
    public float chestDropInt;
    private float lastChestDrop;
    public static bool gameIsPaused;
    public static bool inventoryActive;

    public static void FreezeGame()
    {
        Time.timeScale = 0f;
        gameIsPaused = true;
    }

    public static void UnfreezeGame()
    {
        Time.timeScale = 1;
        gameIsPaused = false;
    }

    public void StartEnemySpawns()
    {
        // The first wave comes at once and then one every spawnRate seconds until a cancel.
        this.InvokeRepeating("SpawnEnemies", 0, spawnRate);        
    }

    private void SpawnEnemies()
    {
        // Example: after 30 s, with an interval of 10 and scaling of 1.5, 3^1.5 ≈ 5.2 rounds up to
        // 6 enemies. At 0 s the count is 0 for any positive scaling.
        int numberOfSpawns = (int)Mathf.Ceil(Mathf.Pow((Time.timeSinceLevelLoad / rateIncreaseInterval), spawnScaling));
        Debug.Log("Enemies Spawned: " + numberOfSpawns.ToString());

        for (int i = 0; i < numberOfSpawns; i++)
        {
            // The angle is drawn in whole degrees and turned into radians for Cos and Sin.
            float randomAngle = Random.Range(0, 360);
            // Viewport coordinates run from 0 to 1 and the center is 0.5 away from each edge, so a
            // radius of 1.1 to 1.3 places spawns off screen.
            float randomRadius = Random.Range(1.1f, 1.3f);

            float spawnX = randomRadius*Mathf.Cos(randomAngle * Mathf.Deg2Rad) + 0.5f;
            float spawnY = randomRadius*Mathf.Sin(randomAngle * Mathf.Deg2Rad) + 0.5f;

            // A z of 10 is the distance from the camera at which the viewport point becomes a
            // world point.
            Vector3 spawnPoint = Camera.main.ViewportToWorldPoint(new Vector3(spawnX, spawnY, 10));
            Instantiate(enemy, spawnPoint, Quaternion.identity);
        }
    }

    public void stopAllSpawning()
    {
        // Cancels every Invoke on this component, not only SpawnEnemies.
        this.CancelInvoke();
    }

    public void stopBasicSpawning()
    {
        this.CancelInvoke("SpawnEnemies");
    }

    public bool ShouldDropChest()
    {
        // Allows at most one chest per chestDropInt seconds; lastChestDrop starts at 0, so the
        // first chest needs the level to have run longer than that.
        if (Time.timeSinceLevelLoad - lastChestDrop > chestDropInt)
        {
            lastChestDrop = Time.timeSinceLevelLoad;
            return true;
        }
        return false;
    }
}
