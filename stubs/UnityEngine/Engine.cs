// A plain stand-in for the Unity engine, not the engine: time, input, 2D physics, camera, assets,
// scenes and logging, each doing only what the game's scripts rely on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>One frame is 0.02 s of real time; deltaTime, time and timeSinceLevelLoad are scaled by timeScale.</summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { None, W, A, S, D, I, Tab, Escape }

    /// <summary>Keys and buttons (by name) and the pointer are set by the host.</summary>
    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), before = new HashSet<string>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
    }

    public enum ForceMode2D { Force }

    /// <summary>Moves its object each physics step: forces over the step, then linear drag.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f, drag;
        internal Vector2 force;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => this.force = this.force + force;
    }

    /// <summary>A circle around its object's position.</summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    /// <summary>What the other side of a solid contact is.</summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    /// <summary>Orthographic, on a screen of pixelWidth by pixelHeight pixels.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;
        public int pixelWidth => 800;
        public int pixelHeight => 600;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2f * orthographicSize * pixelWidth / pixelHeight, c.y + (p.y - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z));
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object[]> loaded = new Dictionary<string, Object[]>();

        /// <summary>One asset a file of the folder Resources/path beside the program, sorted by name.</summary>
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            if (!loaded.TryGetValue(path, out Object[] assets))
            {
                string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                loaded[path] = assets = (Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0])
                    .OrderBy(f => f, StringComparer.Ordinal).Select(f => (Object)new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
            }
            return assets.Cast<T>().ToArray();
        }
    }

    public static class Application
    {
        static string dataPath;
        public static event Action quitting;

        /// <summary>A folder under the user's application-data folder, made if missing; the host may set another.</summary>
        public static string persistentDataPath
        {
            get => dataPath ??= Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "TopDownShooter")).FullName;
            set => dataPath = value;
        }

        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.scene };
    }
}
