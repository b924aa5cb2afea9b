using UnityEngine;
using Xunit;

public class Level049to060Tests
{
    static SpriteRenderer Sprite(GameObject parent, string name, float x = 0, float y = 0)
    {
        var renderer = Play.Part<SpriteRenderer>(parent, name, x, y);
        renderer.gameObject.AddComponent<BoxCollider2D>();
        return renderer;
    }

    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // Taps a level item, lets it fly into the inventory, selects its cell and taps the target.
    static void Use(string item, int cell, string target)
    {
        Play.Tap(Play.In(item));
        Play.Frames(1f);
        Play.Select(cell);
        Play.Tap(Play.In(target));
    }

    static void Keys(string code)
    {
        foreach (var c in code) Play.Tap("Key" + c);
    }

    // Turns the device a little every frame, as a shaking hand does.
    static void Shake(float seconds)
    {
        for (int i = 0; i < seconds * 30; i++)
        {
            Input.acceleration = new Vector3(Mathf.Sin(i), Mathf.Cos(i), -1f);
            Play.Frames(1 / 30f);
        }
        Input.acceleration = Vector3.zero;
    }

    static void Opened(int id, float seconds)
    {
        Play.Frames(seconds);
        Assert.Equal(2, Play.State(id));
        Assert.Equal(1, Play.State(id + 1));
    }

    [Fact]
    public void Level049_TheCogsFromTheFloorGoThroughTheBoxOntoTheirShafts()
    {
        Play.Start();
        Play.Level(48, root =>
        {
            var field = Play.Part<Level049Field>(root, "Field");
            field.controller = root.GetComponent<LevelController>();
            field.shafts = new[] { Play.Part<Level049Shaft>(field.gameObject, "Shaft0", -1, 1), Play.Part<Level049Shaft>(field.gameObject, "Shaft1", 1, 1) };
            field.shafts[0].requiredSize = 1;
            field.shafts[1].requiredSize = 2;
            var box = Sprite(root, "Box", 0, -2).gameObject.AddComponent<Level049Box>();
            box.cogs = new Level049Cog[2];
            for (int i = 0; i < 2; i++)
            {
                Play.Part<Level049CogOnFloor>(root, "FloorCog" + i, 2 + i, -2).box = box;
                box.cogs[i] = Off(Sprite(root, "Cog" + i, i, -2).gameObject).AddComponent<Level049Cog>();
                box.cogs[i].size = 2 - i;
                box.cogs[i].field = field;
            }
        });
        Play.Tap(Play.In("Box"));
        Play.Tap(Play.In("FloorCog0"));
        Play.Tap(Play.In("FloorCog1"));
        Play.Frames(1.5f);
        Play.Drag(Play.In("Cog0"), Play.In("Field/Shaft1").transform.position);
        Play.Drag(Play.In("Cog1"), Play.In("Field/Shaft0").transform.position + new Vector3(0.2f, 0.2f, 0));
        Opened(48, 7f);
    }

    [Fact]
    public void Level050_TheBoardMovesAsideAndTheKeypadTakesTheCode()
    {
        Play.Start();
        Play.Level(49, root =>
        {
            Sprite(root, "Board").gameObject.AddComponent<Level050Board>().gameObject.AddComponent<Animator>();
            var tip = Sprite(root, "Tip").gameObject.AddComponent<Level050Tip>();
            tip.tipAnimator = Play.Part<Animator>(root, "TipNote");
            var keypad = Play.Part<LevelKeyboardController>(root, "Keypad");
            keypad.validPassword = "5081";
            keypad.onValidPasswordEnteredComponent = root.GetComponent<LevelController>();
            keypad.onValidPasswordEntered = "OpenRoom";
        });
        Play.Tap(Play.In("Board"));
        Play.Tap(Play.In("Tip"));
        Assert.True(Play.In("Board").GetComponent<Animator>().GetTrigger("Move"));
        Play.In("Keypad").SendMessage("ShowKeyboard");
        Keys("5081");
        Opened(49, 1.5f);
    }
}
