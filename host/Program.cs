using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part for the game's scripts. It builds the main scene, runs the frame
/// loop at 30 frames a second and carries out the commands typed on standard input, one a line.
/// </summary>
public static class Program
{
    const string Usage = "commands: click <object> | drag <object> <x> <y> | call <object> <method> [argument] | tilt <x> <y> | key <name> | wait <seconds> | show | quit";

    public static void Main()
    {
        EngineHost.Output = Console.WriteLine;
        Screen.width = 480;
        Screen.height = 800;
        PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.Combine(Environment.CurrentDirectory, "game.prefs");
        MainScene.Build(Environment.GetEnvironmentVariable("PRIVACY_URL"));
        Console.WriteLine(Usage);

        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.Add("quit");
        }) { IsBackground = true }.Start();

        while (!EngineHost.QuitRequested)
        {
            if (lines.TryTake(out var line)) Execute(line);
            else Frame();
        }
    }

    static void Frame()
    {
        EngineHost.Step();
        Thread.Sleep((int)(EngineHost.FrameTime * 1000));
    }

    static bool OnScreen(Transform t)
    {
        for (; t != null; t = t.parent)
            if (MainScene.Dialogs.Contains(t.name) && t.localPosition.y >= 800) return false;
        return true;
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var target = words.Length > 1 ? EngineHost.Find(words[1]) : null;
        switch (words[0])
        {
            case "click" when target != null:
                Pointer.Click(target);
                break;
            case "drag" when target != null && words.Length == 4:
                Pointer.Drag(target, new Vector3(Number(words[2]), Number(words[3]), 0));
                break;
            case "call" when target != null && words.Length >= 3:
                object argument = words.Length > 3 ? (int.TryParse(words[3], out var i) ? i : words[3]) : null;
                target.SendMessage(words[2], argument);
                break;
            case "tilt" when words.Length == 3:
                Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "key" when words.Length == 2 && Enum.TryParse<KeyCode>(words[1], true, out var key):
                Input.SetKey(key, true);
                Frame();
                Input.SetKey(key, false);
                break;
            case "wait" when words.Length == 2:
                for (float t = 0; t < Number(words[1]); t += EngineHost.FrameTime) Frame();
                break;
            case "show":
                foreach (var name in MainScene.Dialogs)
                    if (EngineHost.Find(name) is GameObject d && d.activeInHierarchy && d.transform.localPosition.y < 800) Console.WriteLine("dialog: " + name);
                foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.isActiveAndEnabled && t.text != "" && OnScreen(t.transform)))
                    Console.WriteLine($"text: {text.name} = {text.text}");
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine(target == null && words.Length > 1 ? "no object named " + words[1] : Usage);
                break;
        }
    }
}

/// <summary>
/// A player's pointer: sends the event system's pointer events to an object, as a tap or a drag on
/// the screen would. Each event goes to the first object, from the one hit up through its parents,
/// that handles it. An object with colliders is hit only when one is enabled and its layer is in
/// the main camera's Physics2DRaycaster.eventMask; objects with no collider (the UI) always are.
/// </summary>
public static class Pointer
{
    static PointerEventData At(GameObject target, Vector3 world) => new PointerEventData(null)
    {
        position = Camera.main.WorldToScreenPoint(world),
        pointerCurrentRaycast = new RaycastResult { gameObject = target, worldPosition = world },
        pointerPress = target,
    };

    static bool Hit(GameObject target)
    {
        var colliders = target.GetComponents<Collider2D>();
        if (colliders.Length == 0) return true;
        var raycaster = Camera.main.GetComponent<Physics2DRaycaster>();
        return colliders.Any(c => c.enabled) && (raycaster.eventMask & 1 << target.layer) != 0;
    }

    public static void Click(GameObject target)
    {
        if (!Hit(target)) return;
        var data = At(target, target.transform.position);
        ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerClickHandler);
    }

    // Drags from the object's place to a world point in ten frames' steps.
    public static void Drag(GameObject target, Vector3 to)
    {
        if (!Hit(target)) return;
        var from = target.transform.position;
        ExecuteEvents.ExecuteHierarchy(target, At(target, from), ExecuteEvents.pointerDownHandler);
        ExecuteEvents.ExecuteHierarchy(target, At(target, from), ExecuteEvents.beginDragHandler);
        for (int i = 1; i <= 10; i++)
        {
            ExecuteEvents.ExecuteHierarchy(target, At(target, Vector3.Lerp(from, to, i / 10f)), ExecuteEvents.dragHandler);
            EngineHost.Step();
        }
        ExecuteEvents.ExecuteHierarchy(target, At(target, to), ExecuteEvents.endDragHandler);
        ExecuteEvents.ExecuteHierarchy(target, At(target, to), ExecuteEvents.pointerUpHandler);
    }
}
