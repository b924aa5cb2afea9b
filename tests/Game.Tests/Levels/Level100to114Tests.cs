using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class Level100to114Tests
{
    static PointerEventData At(GameObject go, Vector3 p) => new PointerEventData(null)
    {
        position = Camera.main.WorldToScreenPoint(p),
        pointerCurrentRaycast = new RaycastResult { gameObject = go, worldPosition = p },
        pointerPress = go,
    };

    // One press at the first point, a drag through the others (four steps, a frame each, between two points), a release.
    static void Stroke(GameObject go, params Vector3[] points)
    {
        ExecuteEvents.Execute(go, At(go, points[0]), ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(go, At(go, points[0]), ExecuteEvents.beginDragHandler);
        for (int i = 1; i < points.Length; i++)
            for (int s = 1; s <= 4; s++)
            {
                ExecuteEvents.Execute(go, At(go, Vector3.Lerp(points[i - 1], points[i], s / 4f)), ExecuteEvents.dragHandler);
                EngineHost.Step();
            }
        ExecuteEvents.Execute(go, At(go, points[points.Length - 1]), ExecuteEvents.pointerUpHandler);
    }

    static void TapAt(GameObject go, Vector3 p)
    {
        ExecuteEvents.Execute(go, At(go, p), ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(go, At(go, p), ExecuteEvents.pointerUpHandler);
        ExecuteEvents.Execute(go, At(go, p), ExecuteEvents.pointerClickHandler);
    }

    static Vector3 Pos(string path) => Play.In(path).transform.position;

    static T With<T>(T c, params System.Type[] more) where T : Component
    {
        foreach (var t in more) c.gameObject.AddComponent(t);
        return c;
    }

    // The room's keypad lock: the right code reaches LevelController.OpenRoom.
    static void KeypadLock(GameObject root, string code)
    {
        var keys = Play.Part<LevelKeyboardController>(root, "Lock");
        keys.validPassword = code;
        keys.onValidPasswordEnteredComponent = root.GetComponent<LevelController>();
        keys.onValidPasswordEntered = "OpenRoom";
    }

    static void EnterCode(string code)
    {
        Play.In("Lock").SendMessage("ShowKeyboard");
        foreach (var c in code) Play.Tap("Key" + c);
    }

    [Fact]
    public void Level100_TurnTheLeverRoundFourTimes()
    {
        Play.Start();
        Play.Level(99, root =>
        {
            var lever = With(Play.Part<Level100Lever>(root, "Lever"), typeof(BoxCollider2D));
            lever.leverRenderer = lever.gameObject.AddComponent<SpriteRenderer>();
            lever.doorClosedRenderer = Play.Part<SpriteRenderer>(root, "DoorClosed");
            lever.doorOpenedRenderer = Play.Part<SpriteRenderer>(root, "DoorOpened");
            lever.controller = root.GetComponent<LevelController>();
        });
        var c = Pos("Lever");
        Stroke(Play.In("Lever"), Enumerable.Range(0, 65).Select(i => c + new Vector3(Mathf.Cos(i * Mathf.PI / 8), Mathf.Sin(i * Mathf.PI / 8))).ToArray());
        Play.Frames(2.5f);
        Assert.Equal(2, Play.State(99));
        Assert.Equal(1, Play.State(100));
    }

    [Fact]
    public void Level101_OneStrokeThroughTheLightsInColourOrder()
    {
        Play.Start();
        Play.Level(100, root =>
        {
            var lights = With(Play.Part<Level101Lights>(root, "Lights"), typeof(BoxCollider2D));
            lights.controller = root.GetComponent<LevelController>();
            lights.lights = Enumerable.Range(0, 8).Select(i =>
            {
                var light = Play.Part<Level101Light>(root, "Light" + i, i - 3.5f, 0);
                light.type = (Level101Light.Type)(i % 4);
                light.ballTransform = Play.Part(root, "Ball" + i, i - 3.5f, 3).transform;
                return light;
            }).ToArray();
        });
        Stroke(Play.In("Lights"), Enumerable.Range(0, 8).Select(i => Pos("Light" + i)).ToArray());
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(100));
        Assert.Equal(1, Play.State(101));
    }

    [Fact]
    public void Level102_DragBallsOfEachColourOntoTheirSticks()
    {
        Play.Start();
        Play.Level(101, root =>
        {
            var game = Play.Part<Level102Controller>(root, "Game");
            game.levelController = root.GetComponent<LevelController>();
            game.ballPrefab = With(new GameObject("Ball").AddComponent<Level102Ball>(), typeof(SpriteRenderer));
            game.dot00 = Play.Part(root, "Dot00").transform;
            game.dot01 = Play.Part(root, "Dot01").transform;
            game.sticks = new[] { Level102Ball.BallColor.Red, Level102Ball.BallColor.Blue }.Select((color, i) =>
            {
                var stick = Play.Part<Level102Stick>(root, color + "Stick", 2 * i - 1, 0);
                stick.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 3);
                stick.requiredColor = color;
                stick.requiredBallsCount = 2 - i;
                stick.controller = game;
                var box = Play.Part<Level102Box>(root, color + "Box", 2 * i - 1, -3);
                box.ballsColor = color;
                box.controller = game;
                return stick;
            }).ToArray();
        });
        foreach (var color in new[] { "Red", "Red", "Blue" })
            Play.Drag(Play.In(color + "Box"), Pos(color + "Stick") + Vector3.down);
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(101));
        Assert.Equal(1, Play.State(102));
    }

    [Fact]
    public void Level103_RingTurnsUndoTheScramble()
    {
        Play.Start();
        Play.Level(102, root =>
        {
            var game = Play.Part<Level103Minigame>(root, "Board");
            game.controller = root.GetComponent<LevelController>();
            game.shadow = Play.Part<SpriteRenderer>(root, "Shadow");
            var at = new Dictionary<(int, int), Level103Cell>();
            for (int r = -2; r <= 2; r++)
                for (int q = Mathf.Max(-2, -2 - r); q <= Mathf.Min(2, 2 - r); q++)
                {
                    var cell = at[(q, r)] = Play.Part<Level103Cell>(game.gameObject, "Cell" + at.Count, q + r / 2f, -0.87f * r);
                    cell.minigame = game;
                    cell.requiredColor = (Level103Ball.BallColor)(at.Count % 3);
                    cell.ball = Play.Part<Level103Ball>(cell.gameObject, "Ball");
                    cell.ball.ballColor = cell.requiredColor;
                }
            var around = new[] { (1, 0), (1, -1), (0, -1), (-1, 0), (-1, 1), (0, 1) };
            foreach (var ((q, r), cell) in at)
                cell.aroundCells = around.Select(d => at.GetValueOrDefault((q + d.Item1, r + d.Item2))).Where(c => c != null).ToArray();
            game.cells = at.Values.ToArray();
        });
        foreach (var (cell, turns) in new[] { (5, 5), (13, 5), (9, 5), (8, 3) })
            for (int i = 0; i < turns; i++)
            {
                Play.Tap(Play.In("Board/Cell" + cell));
                Play.Frames(0.4f);
            }
        Play.Frames(3f);
        Assert.Equal(2, Play.State(102));
        Assert.Equal(1, Play.State(103));
    }

    [Fact]
    public void Level104_TapEachCircleBackToItsColour()
    {
        Play.Start();
        Random.InitState(104);
        var colors = new[] { new Sprite("Red"), new Sprite("Green"), new Sprite("Blue") };
        Play.Level(103, root =>
        {
            var game = Play.Part<Level104Controller>(root, "Circles");
            game.levelController = root.GetComponent<LevelController>();
            game.circles = Enumerable.Range(0, 4).Select(i =>
            {
                var circle = Play.Part<Level104CircleButton>(game.gameObject, "Circle" + i, i, 0);
                circle.gameObject.AddComponent<SpriteRenderer>().sprite = colors[i % 3];
                circle.colors = colors;
                circle.controller = game;
                return circle;
            }).ToArray();
        });
        for (int i = 0; i < 4; i++)
            while (Play.In("Circles/Circle" + i).GetComponent<SpriteRenderer>().sprite != colors[i % 3])
                Play.Tap(Play.In("Circles/Circle" + i));
        Play.Frames(3.5f);
        Assert.Equal(2, Play.State(103));
        Assert.Equal(1, Play.State(104));
    }

    [Fact]
    public void Level105_TapTheButtonsOfTheCode()
    {
        Play.Start();
        Play.Level(104, root =>
        {
            var game = Play.Part<Level105Controller>(root, "Code");
            game.password = new[] { 3, 1, 4 };
            game.tip = Play.Part(root, "Tip").transform;
            game.levelController = root.GetComponent<LevelController>();
            game.buttons = Enumerable.Range(0, 5).Select(i =>
            {
                var button = Play.Part<Level105Button>(root, "Button" + i, i, 0);
                button.passwordValue = i;
                button.controller = game;
                return (Collider2D)button.gameObject.AddComponent<BoxCollider2D>();
            }).ToArray();
        });
        foreach (var i in new[] { 3, 1, 4 }) Play.Tap(Play.In("Button" + i));
        Play.Frames(3.5f);
        Assert.Equal(2, Play.State(104));
        Assert.Equal(1, Play.State(105));
    }

    [Fact]
    public void Level106_OpenTheBoxAndLightThePattern()
    {
        Play.Start();
        Play.Level(105, root =>
        {
            var game = Play.Part<Level106Minigame>(root, "Grid");
            game.controller = root.GetComponent<LevelController>();
            game.cells = Enumerable.Range(0, 9).Select(i =>
            {
                var cell = With(Play.Part<Level106Cell>(game.gameObject, "Cell" + i, i % 3, -(i / 3)), typeof(SpriteRenderer), typeof(BoxCollider2D));
                cell.required = i % 2 == 0;
                cell.controller = game;
                return cell;
            }).ToArray();
            game.gameObject.SetActive(false);
            var box = With(Play.Part<Level106Bo>(root, "Box"), typeof(SpriteRenderer), typeof(BoxCollider2D));
            box.openedSprite = new Sprite("BoxOpened");
            box.minigame = game;
        });
        Play.Tap(Play.In("Box"));
        Play.Tap(Play.In("Box"));
        Play.Frames(0.6f);
        foreach (var i in new[] { 0, 2, 4, 6, 8 })
        {
            Play.Tap(Play.In("Grid/Cell" + i));
            Play.Frames(0.3f);
        }
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(105));
        Assert.Equal(1, Play.State(106));
    }
}
