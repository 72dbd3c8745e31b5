/*
 * Spawns waves of enemies just off screen, in growing numbers, from the moment this object starts.
 * It uses the same count and placement rules as manager's spawning, but begins on Start instead of
 * waiting for a call.
 */
using UnityEngine;

public class spawnEnemies : MonoBehaviour
{
    public GameObject enemy;
    public float spawnRate;
    public float rateIncreaseInterval;
    public float spawnScaling;

    // Start is called before the first frame update
    void Start()
    {
        // The first wave runs at once and then repeats every spawnRate seconds for as long as this
        // component exists.
        this.InvokeRepeating("SpawnEnemies", 0, spawnRate);        
    }

    private void SpawnEnemies()
    {
        // Example: after 20 s, with an interval of 10 and scaling of 2, 2^2 gives 4 enemies. At 0
        // s the count is 0 for any positive scaling.
        int numberOfSpawns = (int)Mathf.Ceil(Mathf.Pow((Time.timeSinceLevelLoad / rateIncreaseInterval), spawnScaling));
        Debug.Log(numberOfSpawns);

        for (int i = 0; i < numberOfSpawns; i++)
        {
            // Integer bounds select the integer overload, so angles are whole degrees from 0 to
            // 359.
            float randomAngle = Random.Range(0, 360);
            float randomRadius = Random.Range(1.1f, 1.3f);

            // Offsetting by 0.5 centers the ring on the middle of the viewport, which places every
            // spawn outside the visible area.
            float spawnX = randomRadius*Mathf.Cos(randomAngle * Mathf.Deg2Rad) + 0.5f;
            float spawnY = randomRadius*Mathf.Sin(randomAngle * Mathf.Deg2Rad) + 0.5f;

            Vector3 spawnPoint = Camera.main.ViewportToWorldPoint(new Vector3(spawnX, spawnY, 10));
            Instantiate(enemy, spawnPoint, Quaternion.identity);
        }
    }
}
