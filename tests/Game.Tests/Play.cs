using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, from the host's scene builder, and plays it frame by frame.
/// </summary>
public static class Play
{
    public static readonly List<string> Said = new List<string>();

    // A new game on a new machine; agreed skips the privacy dialog of the first start.
    public static GameManager Start(bool agreed = true, string prefsFile = null, string privacyUrl = "http://127.0.0.1:9/")
    {
        EngineHost.Rethrow = true;
        EngineHost.Output = Said.Add;
        Said.Clear();
        Input.acceleration = Vector3.zero;
        PlayerPrefs.FilePath = prefsFile;
        if (prefsFile == null) PlayerPrefs.DeleteAll();
        if (agreed) PlayerPrefs.SetInt("PrivacyPolicy.UserAgree", 1);
        MainScene.Build(privacyUrl);
        Frames(0.2f);
        return GameManager.Instance;
    }

    public static void Frames(float seconds) => EngineHost.Run(seconds);

    public static bool Heard(string line) => Said.Contains(line);

    public static GameObject Find(string name) => EngineHost.Find(name);

    public static void Tap(string name) => Pointer.Click(Find(name));

    public static void Tap(GameObject go) => Pointer.Click(go);

    public static void Drag(GameObject go, Vector3 to) => Pointer.Drag(go, to);

    // Taps an inventory cell: selects, deselects or combines its item.
    public static void Select(int cell) => Pointer.Click(Find("Cell" + cell));

    // A part of the level being played, by its path under the level's root.
    public static GameObject In(string path) => GameManager.Instance.GetCurrentLevel().transform.Find(path).gameObject;

    public static int State(int id) => PlayerPrefs.GetInt(string.Format("LEVEL{0:D3}_STATE", id));

    // Builds a level's prefab (a root with LevelController and two doors, then the level's own
    // parts), registers it as level id's prefab and loads it through GameManager.LoadLevel.
    public static LevelController Level(int id, Action<GameObject> parts)
    {
        Prefab(id, parts);
        GameManager.Instance.LoadLevel(id);
        Frames(1.5f);
        return GameManager.Instance.GetCurrentLevel();
    }

    public static void Prefab(int id, Action<GameObject> parts)
    {
        var prefab = EngineHost.Build(() =>
        {
            var root = new GameObject("Level");
            var level = root.AddComponent<LevelController>();
            level.doorLeft = Part(root, "DoorLeft").transform;
            level.doorRight = Part(root, "DoorRight").transform;
            parts(root);
        })[0];
        Resources.Register(MainScene.LevelPath(id), prefab);
        LevelsManager.Instance.levelsPrefabs[id] = MainScene.LevelPath(id);
    }

    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    // A child object of a level being built, on the level layer, optionally with a component.
    public static GameObject Part(GameObject parent, string name, float x = 0, float y = 0)
    {
        var go = new GameObject(name) { layer = LayerMask.NameToLayer("Level") };
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Part<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component => Part(parent, name, x, y).AddComponent<T>();

    // A level's keypad lock, as prefabs wire it: the right code on the shared keypad reaches
    // LevelController.OpenRoom.
    public static void KeypadLock(GameObject root, string code)
    {
        var keys = Part<LevelKeyboardController>(root, "KeypadLock");
        keys.validPassword = code;
        keys.onValidPasswordEnteredComponent = root.GetComponent<LevelController>();
        keys.onValidPasswordEntered = "OpenRoom";
    }

    // Opens the level's keypad lock and types the code on the shared keypad.
    public static void EnterCode(string code)
    {
        In("KeypadLock").SendMessage("ShowKeyboard");
        foreach (var c in code) Tap("Key" + c);
    }

    // An item of a level being built: a blank sprite with a collider, taken into the inventory on a tap.
    public static T Item<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Entity
    {
        var go = Part(parent, name, x, y);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        go.AddComponent<BoxCollider2D>();
        return go.AddComponent<T>();
    }
}
