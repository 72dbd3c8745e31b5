using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a fresh program would: statics cleared, its own save folder, a fixed seed.</summary>
public abstract class Play
{
    protected Play()
    {
        Time.timeScale = 1;
        manager.gameIsPaused = manager.inventoryActive = false;
        gameData.playerSprite = null;
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        UnityEngine.Random.InitState(7);
    }

    protected static string Run(params string[] lines) => string.Join("\n", lines.Select(Game.Run));
    protected static GameObject Find(string path) => Host.Find(path).First();
    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
    protected static int Count(string path) => Host.Find(path).Count();

    /// <summary>The level after its first frame, with the manager's spawning stopped and its first enemy gone.</summary>
    protected static void QuietLevel()
    {
        Game.Start(2);
        Run("frames 1");
        Get<manager>("Manager").stopAllSpawning();
        foreach (GameObject enemy in Host.Find("Enemy(Clone)")) Object.Destroy(enemy);
        Run("frames 1");
    }

    protected static GameObject Enemy(float x, float y) => Object.Instantiate(Get<manager>("Manager").enemy, new Vector3(x, y), Quaternion.identity);
}
