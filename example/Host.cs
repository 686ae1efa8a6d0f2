// The host's part of the engine: builds the one scene in code, as a scene loader would, and plays it
// from typed input lines (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The menu script of the latest build. Click lines call its loadPast or loadFuture, and Build
    /// replaces it on every scene load so that clicks reach the current scene.
    /// </summary>
    static sceneManagerScript menu;
    /// <summary>
    /// Active flag and position of each object by name at the last snapshot; Print reports only
    /// differences from it. Every object Print visits must be in it, and names must be unique for
    /// ToDictionary.
    /// </summary>
    static Dictionary<string, (bool active, Vector3 position)> objects;
    /// <summary>
    /// Saved values as they stood after the last print, so a line prints only the keys it added,
    /// changed or removed.
    /// </summary>
    static Dictionary<string, string> saved;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Builds the scene, and hands the engine the same builder for every later load.</summary>
    public static void Start()
    {
        // Whatever index the engine is asked for, the loader rebuilds this same scene. The engine
        // has already cleared GameObject.all, so only the new objects remain, and "scene N" is the
        // line tests look for.
        SceneManager.loader = scene =>
        {
            Build();
            Console.WriteLine($"scene {scene}");
        };
        // Start can run many times in one process, since each test runs it, so objects from an
        // earlier run are dropped before building.
        GameObject.all.Clear();
        Build();
        saved = new Dictionary<string, string>(PlayerPrefs.values);
    }

    /// <summary>
    /// First throws when no object has the name. After a reload, only the new objects are in the
    /// list.
    /// </summary>
    public static GameObject Find(string name) => GameObject.all.First(o => o.name == name);

    /// <summary>Plays one input line: "[N] [key ...]", "type TEXT" or "click Past|Future", then prints what changed.</summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string first = words.FirstOrDefault() ?? "", text = "";
        var keys = new List<KeyCode>();
        Action click = null;
        int frames = 1;
        // For "type 15" the text is "15". Inner spaces are kept, and the text goes into the
        // focused field on the first frame only. Only lowercase "type" and "click" are commands.
        if (first == "type") text = line.Trim().Substring(4).Trim();
        else if (first == "click")
        {
            // The button name is matched without regard to case, and only when exactly one word
            // follows click.
            string button = words.Length == 2 ? words[1].ToLowerInvariant() : "";
            if (button == "past") click = menu.loadPast;
            else if (button == "future") click = menu.loadFuture;
            else
            {
                Console.WriteLine($"unknown button: {line}");
                return;
            }
        }
        else
        {
            // TryParse sets frames to 0 on failure, hence the reset. "2 s d" runs two frames
            // holding S and D, and "s d" runs one frame. A count of 0 or less runs no frame but
            // still prints.
            bool counted = int.TryParse(first, out frames);
            if (!counted) frames = 1;
            foreach (var word in words.Skip(counted ? 1 : 0))
            {
                // Key names match without regard to case, so "alpha1" gives Alpha1. One unknown
                // word stops the line before any key is pressed or any frame runs.
                var name = Enum.GetNames<KeyCode>().FirstOrDefault(n => n.Equals(word, StringComparison.OrdinalIgnoreCase));
                if (name == null)
                {
                    Console.WriteLine($"unknown key or command: {word}");
                    return;
                }
                keys.Add(Enum.Parse<KeyCode>(name));
            }
        }
        // Keys stay held for every frame of the line but count as just pressed only on the first,
        // since the engine clears pressed keys and text at the end of each frame. An empty line
        // releases all keys.
        Input.Press(keys, text);
        // The click comes before the frames, so any load it asks for happens at the end of the
        // first frame.
        click?.Invoke();
        for (int i = 0; i < frames; i++) Engine.Frame();
        Print();
    }

    static void Print()
    {
        foreach (var o in GameObject.all)
        {
            var (active, position) = objects[o.name];
            if (active != o.activeSelf) Console.WriteLine((o.activeSelf ? "+" : "-") + o.name);
            // Player and camera are left out here because the closing line always prints them.
            if (!position.Equals(o.transform.position) && o.name != "Player" && o.name != "Camera")
                Console.WriteLine($"{o.name} {F(o.transform.position.x, o.transform.position.y)}");
        }
        // A removed key prints as "key=", because GetString gives "" for a missing key.
        foreach (var key in saved.Keys.Union(PlayerPrefs.values.Keys).Where(k => saved.GetValueOrDefault(k) != PlayerPrefs.values.GetValueOrDefault(k)))
            Console.WriteLine($"{key}={PlayerPrefs.GetString(key)}");
        saved = new Dictionary<string, string>(PlayerPrefs.values);
        // After a scene load, Build already took a snapshot during the frame, so the new objects
        // are compared with their built state.
        Snapshot();
        var player = Find("Player");
        var velocity = player.GetComponent<Rigidbody2D>().linearVelocity;
        // The first flag set to true, or "-" when none is, since a default pair has a null key.
        var flag = player.GetComponent<Animator>().flags.FirstOrDefault(f => f.Value).Key ?? "-";
        var camera = Find("Camera").transform.position;
        Console.WriteLine($"player {F(player.transform.position.x, player.transform.position.y)} velocity {F(velocity.x, velocity.y)} " +
            $"order {player.GetComponent<SpriteRenderer>().sortingOrder} {flag}, camera {F(camera.x, camera.y)}");
    }

    /// <summary>
    /// Invariant culture keeps the dot as the decimal mark: (3.5355, -3.5355) prints "3.54, -3.54".
    /// </summary>
    static string F(float x, float y) => string.Create(CultureInfo.InvariantCulture, $"{x:0.00}, {y:0.00}");

    static void Snapshot() => objects = GameObject.all.ToDictionary(o => o.name, o => (o.activeSelf, o.transform.position));

    /// <summary>
    /// Objects enter GameObject.all in this order, and the engine runs scripts in that order, so
    /// the player's scripts run first in each frame. Props sit along y = 0 every 3 units from x =
    /// 3; characters sit at y = 0.5.
    /// </summary>
    static void Build()
    {
        var player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        var inventory = Add<inventoryMasks>(player, "chefMaskImage", Hidden(Make("ChefIcon")),
            "securityMaskImage", Hidden(Make("SecurityIcon")), "vipMaskImage", Hidden(Make("VipIcon")));
        var codePanel = Make("CodePanel");
        Add<Movement>(player, "miniGamePanel", codePanel);
        Add<cameraFollow>(Make("Camera", 0, 0, -10), "target", player.transform);

        Add<collectibleItemDetect>(Prop("ChefMask", 3), "objectName", "chefMask", "panel", Panel("ChefMaskFound"), "inventoryMask", inventory);
        Add<characterDetectContact>(Character("Chef", 6), "requiredMask", "chefMask",
            "truePanel", Panel("ChefYes"), "falsePanel", Hidden(Panel("ChefNo")));
        Add<DetectContact>(Prop("Computer", 9), "panel", codePanel);
        var saver = Add<saveItem>(codePanel, "itemName", "securityMask", "InventoryMask", inventory);
        Add<MiniGame1>(codePanel, "inputField", codePanel.AddComponent<InputField>(), "correctCode", "1234",
            "nextDigit", Hidden(Make("Digit")), "itemSaver", saver);
        Add<baristaCollectible>(Character("Barista", 12), "objectName", "goldenKey", "panel", Panel("KeyFound"), "inventoryMask", inventory);
        var locker = Prop("Locker", 15);
        Add<detectLocker>(locker, "panel", Make("LockerPanel"));
        Add<unlockLocker>(locker, "itemName", "vipMask", "inventoryMask", inventory);
        Add<carpetDetect>(Prop("Carpet", 18));
        Add<doorDetector>(Prop("Door", 21), "doorPath", 2);
        menu = Add<sceneManagerScript>(Make("Menu"));
        Snapshot();
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static GameObject Hidden(GameObject o)
    {
        o.SetActive(false);
        return o;
    }

    static GameObject Prop(string name, float x, float y = 0)
    {
        var o = Make(name, x, y);
        o.AddComponent<Collider2D>();
        return o;
    }

    static GameObject Character(string name, float x)
    {
        var o = Prop(name, x, 0.5f);
        o.AddComponent<SpriteRenderer>();
        Add<priority>(o);
        return o;
    }

    /// <summary>
    /// Every panel gets a lifeExpectancy with a timeLimit of 1, and starts shown unless wrapped in
    /// Hidden.
    /// </summary>
    static GameObject Panel(string name) => Add<lifeExpectancy>(Make(name), "timeLimit", 1f).gameObject;

    /// <summary>Adds a script and sets its serialized fields, given as name, value pairs.</summary>
    static T Add<T>(GameObject o, params object[] fields) where T : MonoBehaviour, new()
    {
        // No message is sent here, so the script's Start runs on the first frame in which its
        // object is active. A field name that is not found gives null from GetField, and SetValue
        // then throws.
        var script = o.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
        return script;
    }
}
