/*
 * Runs the game from a console: it loads a starting scene, then reads commands one per line until
 * input ends or the game quits. Each command is turned into Host calls that hold keys, move the
 * pointer, queue pointer events or step frames. After each command it prints any requested object
 * details followed by one status line. That line summarises the player, bars, enemy and chest
 * counts, pause and inventory state, and the tooltip, using "-" for anything the current scene
 * lacks.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads a scene and turns command lines into frames, input and pointer events,
/// printing a status line after each.
/// </summary>
public static class Game
{
    public static void Main(string[] args)
    {
        bool quit = false;
        // Application.Quit raises this event, which stops the read loop after the current command.
        Application.quitting += () => quit = true;
        // Without an argument the main menu, scene 0, is loaded.
        Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    public static void Start(int scene)
    {
        // Must be set before LoadScene, because loading calls Build at once to fill the scene.
        Host.Build = Levels.Build;
        Host.LoadScene(scene);
    }

    /// <summary>Runs one command line; returns what it shows and the status line.</summary>
    public static string Run(string line)
    {
        // At most two parts: the command word, and everything after it as its argument.
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        string shown = "";
        try
        {
            switch (words[0])
            {
                case "frames":
                    string[] held = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    // Every key is checked before any is held, so "frames 5 W Q" runs no frames
                    // and reports Q.
                    string unknown = held.Skip(1).FirstOrDefault(k => k != "Fire1" && !Enum.TryParse(k, out KeyCode _));
                    if (unknown != null) return "unknown key: " + unknown;
                    Host.Hold(held.Skip(1).ToArray());
                    // For example, "frames 10 W D" holds W and D through ten frames and then
                    // releases them; a missing count throws IndexOutOfRange and reports a bad
                    // command.
                    for (int i = int.Parse(held[0]); i > 0; i--) Host.Frame();
                    Host.Hold();
                    break;
                case "mouse":
                    string[] xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Host.Pointer(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                    break;
                case "hover":
                case "click":
                case "drag":
                    // "drag A > B" gives two targets; a drag with only one ends in IndexOutOfRange
                    // and is reported as a bad command.
                    GameObject[] targets = rest.Split('>').Select(p => Host.Find(p.Trim()).FirstOrDefault()).ToArray();
                    if (targets.Contains(null)) return "no such object: " + rest;
                    if (words[0] == "hover") Host.Hover(targets[0]);
                    else if (words[0] == "click") Host.Click(targets[0]);
                    else Host.Drag(targets[0], targets[1]);
                    // Host queues pointer events for the next frame, so one frame is run here to
                    // deliver them.
                    Host.Frame();
                    break;
                case "seed":
                    UnityEngine.Random.InitState(int.Parse(rest));
                    break;
                case "show":
                    // Every object matching the path gets its own line.
                    shown = string.Concat(Host.Find(rest).Select(g => Show(g) + "\n"));
                    break;
                default:
                    return "commands: frames N [KEY...], mouse X Y, hover PATH, drag FROM > TO, click PATH, seed N, show PATH";
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            return "bad command: " + line;
        }
        return shown + Status();
    }

    static string Show(GameObject g)
    {
        Transform t = g.transform;
        string shows = $"{Host.PathOf(g)} active={g.activeSelf} pos=({F(t.position.x)},{F(t.position.y)}) angle={t.eulerAngles.z:0}";
        if (g.GetComponent<SpriteRenderer>() is SpriteRenderer s) shows += $" sprite={s.sprite?.name ?? "-"} flip={s.flipX}";
        if (g.GetComponent<Image>() is Image i) shows += $" image={i.sprite?.name ?? "-"} alpha={i.color.a}";
        if (g.GetComponent<Slider>() is Slider b) shows += $" slider={F(b.value)}/{F(b.maxValue)}";
        if (g.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI x) shows += $" text={x.text}";
        if (g.GetComponent<MouseOverText>() is MouseOverText m) shows += $" tooltip={m.text ?? "-"}";
        return shows;
    }

    /// <summary>One line of what the scene shows; a field is - where the scene lacks it.</summary>
    static string Status()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        bool level = GameObject.Find("Manager") != null, pausable = Host.Find("Pause Menu").Any();
        GameObject box = GameObject.Find("MouseManager/MouseBox");
        return $"scene={SceneManager.GetActiveScene().buildIndex} time={F(Time.timeSinceLevelLoad)}"
            + $" player={(player == null ? "-" : $"({F(player.transform.position.x)},{F(player.transform.position.y)})")}"
            + $" hp={Bar("Player UI/Healthbar Slider")} energy={Bar("Player UI/Energybar Slider")}"
            + $" enemies={(level ? Host.All.Count(g => g.tag == "Enemy").ToString() : "-")}"
            + $" chests={(level ? Host.All.Count(g => g.GetComponent<Chest>() != null).ToString() : "-")}"
            + $" paused={(pausable ? manager.gameIsPaused.ToString() : "-")}"
            + $" inventory={Open("Inventory Menu/Menu Holder", "open", "closed")} loot={Open("Inventory Menu/LootBox", "shown", "hidden")}"
            + $" tooltip={(box == null ? "-" : box.transform.Find("MouseText").GetComponent<TextMeshProUGUI>().text ?? "-")}";
    }

    /// <summary>
    /// For example, 100 prints as "100" and 12.5 as "12.5"; an object without a Slider prints "-".
    /// </summary>
    static string Bar(string path) => Host.Find(path).FirstOrDefault()?.GetComponent<Slider>() is Slider s ? s.value.ToString("0.#", CultureInfo.InvariantCulture) : "-";

    static string Open(string path, string yes, string no) => Host.Find(path).FirstOrDefault() is GameObject g ? (g.activeSelf ? yes : no) : "-";

    /// <summary>
    /// For example, 1.5 prints as "1.50" in any culture.
    /// </summary>
    static string F(float f) => f.ToString("0.00", CultureInfo.InvariantCulture);
}
