/*
 * Plays levels 61 to 79 end to end. Each test builds the level's scene through Play.Level, wiring
 * controller fields to parts made by Play.Part, Play.Item and the local Drawn helper. It then
 * drives the level with taps, inventory selections, sent messages and pointer events. The level id
 * passed to Play is one less than the number in the test name, so level 61 is id 60. Every test
 * but the one for a wrong level 61 chain ends in Opened, which lets frames run and then checks the
 * level's state and the next level's state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using V = Level061Controller.CellValue;

public class Level061to079Tests
{
    /// <summary>
    /// Lets 3.5 seconds of frames run, then requires level id to report state 2 and the level after
    /// it to report state 1. The wrong-chain test for level 61 waits the same 3.5 seconds before
    /// asserting that state 2 was not reached, so both outcomes are judged over the same span.
    /// </summary>
    static void Opened(int id)
    {
        Play.Frames(3.5f);
        Assert.Equal(2, Play.State(id));
        Assert.Equal(1, Play.State(id + 1));
    }

    // A part drawn with a sprite renderer, optionally tappable, carrying component T.
    static T Drawn<T>(GameObject root, string name, bool collider = false) where T : Component
    {
        var go = Play.Part(root, name);
        go.AddComponent<SpriteRenderer>();
        if (collider) go.AddComponent<BoxCollider2D>();
        // The sprite renderer is added before T is looked up. Drawn<SpriteRenderer> therefore
        // returns that renderer, and with collider set, Drawn<BoxCollider2D> returns the collider
        // just added instead of adding a second one.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // Picks an item of the level up and selects it in the given inventory cell.
    static void Take(string item, int cell)
    {
        // Item names go through Play.In, so a path such as BoxOpened/Key reaches an item nested
        // under another part. One second of frames runs between the pickup tap and the selection
        // of the cell.
        Play.Tap(Play.In(item));
        Play.Frames(1f);
        Play.Select(cell);
    }

    // A finger put down at one screen point and lifted at another.
    static void Swipe(GameObject go, Vector2 from, Vector2 to)
    {
        // Both events go to the same object with no frames between them, so the press and the
        // release arrive back to back, like a finger lifted at once.
        ExecuteEvents.Execute(go, new PointerEventData(null) { position = from }, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(go, new PointerEventData(null) { position = to }, ExecuteEvents.pointerUpHandler);
    }

    // The shared keypad of the main scene, set to send a message to a component on a valid code.
    static void Keypad(GameObject go, string code, Component to, string message)
    {
        // The code, the target and the message are set together on the newly added component.
        // Level 063 sends OpenRoom to the LevelController, while Level 079 sends OnLevelOpened to
        // its own keyboard component.
        var keypad = go.AddComponent<LevelKeyboardController>();
        (keypad.validPassword, keypad.onValidPasswordEnteredComponent, keypad.onValidPasswordEntered) = (code, to, message);
    }

    static void Type(string code)
    {
        // Each character is pressed as the part named Key followed by that character, so 2413 taps
        // Key2, Key4, Key1 and Key3 in that order.
        foreach (var c in code) Play.Tap("Key" + c);
    }

    // Level 61's box with a chain of three cells holding and requiring the given values.
    static void Level061(params (V value, V required)[] chain)
    {
        Play.Start();
        Play.Level(60, root =>
        {
            var game = Play.Part<Level061Controller>(root, "Game");
            game.controller = root.GetComponent<LevelController>();
            game.boxClosed = Play.Part(root, "BoxClosed");
            // BoxOpened gets a sprite and a collider but starts inactive.
            game.boxOpened = Drawn<BoxCollider2D>(root, "BoxOpened", true).gameObject;
            game.boxOpened.SetActive(false);
            game.miniGameFieldTransform = Play.Part(root, "Field").transform;
            Level061Cell last = null;
            // Cells are created in the order given. Each name uses the field's child count from
            // before the cell is added, so three cells become Cell0, Cell1 and Cell2, the names
            // the tests tap.
            foreach (var (value, required) in chain)
            {
                var cell = Drawn<Level061Cell>(game.miniGameFieldTransform.gameObject, "Cell" + game.miniGameFieldTransform.childCount, true);
                (cell.controller, cell.currentValue, cell.requiredValue, cell.previousCell) = (game, value, required, last);
                // The cells form a doubly linked chain: each cell keeps the one before it, the
                // earlier cell gets it as nextCell, and the first cell becomes the controller's
                // firstCell.
                if (last != null) last.nextCell = cell; else game.firstCell = cell;
                last = cell;
            }
        });
        var box = Play.In("Game");
        // OpenBox and ShowMiniGame are sent in that order, and then 1.2 seconds run before any
        // cell is tapped.
        box.SendMessage("OpenBox");
        box.SendMessage("ShowMiniGame");
        Play.Frames(1.2f);
    }

    [Fact]
    public void Level061_OpensTheBoxAndMovesTheTokenToTheEndOfTheChain()
    {
        // Only the head holds POSITIVE and only the tail requires it, so the taps on Cell0 and
        // then Cell2 carry the value along the chain to its end.
        Level061((V.POSITIVE, V.NONE), (V.NONE, V.NONE), (V.NONE, V.POSITIVE));
        Play.Tap(Play.In("Field/Cell0"));
        Play.Tap(Play.In("Field/Cell2"));
        Play.Tap(Play.In("Field/Cell1")); // while the solved field hides
        Opened(60);
        // The stray tap on Cell1 must not end the level a second time, so exactly one level_end
        // line with success=1 may appear.
        Assert.Single(Play.Said, "analytics: level_end level=60 success=1");
    }

    [Fact]
    public void Level061_AChainWrongOnlyAtItsTailStaysClosed()
    {
        // No cell holds any value, yet Cell2 requires POSITIVE. A tap on the middle cell must
        // leave level 60 short of state 2.
        Level061((V.NONE, V.NONE), (V.NONE, V.NONE), (V.NONE, V.POSITIVE));
        Play.Tap(Play.In("Field/Cell1"));
        Play.Frames(3.5f);
        Assert.NotEqual(2, Play.State(60));
    }

    [Fact]
    public void Level062_BreaksTheFloorLaysTheClothAndSpraysThePaint()
    {
        Play.Start();
        Play.Level(61, root =>
        {
            var c = Play.Part<Level062Controller>(root, "Hole");
            c.controller = root.GetComponent<LevelController>();
            (c.floorPart00, c.floorPart01, c.floorPart02, c.floorPart03) = (Play.Part(root, "Floor0").transform, Play.Part(root, "Floor1").transform, Play.Part(root, "Floor2").transform, Play.Part(root, "Floor3").transform);
            (c.hammerEntity, c.clothEntity, c.paintEntity) = (Play.Item<Entity>(root, "Hammer"), Play.Item<Entity>(root, "Cloth"), Play.Item<Entity>(root, "Paint"));
            c.botAnimator = Play.Part<Animator>(root, "Bot");
            (c.paint, c.cloth) = (Play.Part<SpriteRenderer>(root, "Spray"), Play.Part<SpriteRenderer>(root, "ClothOnHole"));
            // This collider on the hole itself is checked later, to show that an early spray left
            // the hole tappable.
            c.holeCollider = c.gameObject.AddComponent<BoxCollider2D>();
        });
        // Sprayed before the floor is broken, the paint only makes the bot clean up.
        Take("Paint", 0);
        Play.In("Hole").SendMessage("TapOnHole");
        Play.Frames(2.5f);
        Assert.True(Play.In("Bot").GetComponent<Animator>().GetTrigger("Clean"));
        Assert.True(Play.In("Hole").GetComponent<BoxCollider2D>().enabled);
        // Hammer and then cloth pass through inventory cell 1 and are each used on the hole once.
        // The paint picked up first stays in cell 0, which is selected again for the final spray.
        foreach (var item in new[] { "Hammer", "Cloth" })
        {
            Take(item, 1);
            Play.In("Hole").SendMessage("TapOnHole");
        }
        Play.Select(0);
        Play.In("Hole").SendMessage("TapOnHole");
        Opened(61);
    }

    [Fact]
    public void Level063_ReadsTheDisplaysAndTypesTheCode()
    {
        Play.Start();
        Play.Level(62, root =>
        {
            var c = Play.Part<Level063Controller>(root, "Box");
            (c.boxClosed, c.boxOpened) = (Play.Part(root, "BoxClosed"), Drawn<BoxCollider2D>(root, "BoxOpened", true).gameObject);
            c.handler = Play.Part(root, "Handler").transform;
            // Each display shows a digit; only the first is in view at the start.
            var d = Enumerable.Range(0, 4).Select(i => Drawn<SpriteRenderer>(root, "D" + i)).ToArray();
            // The sprites are named by the digits of 3241, so D0 to D3 show 3, 2, 4 and 1, and
            // only D0 starts fully opaque.
            for (int i = 0; i < 4; i++) (d[i].sprite, d[i].color) = (new Sprite("3241"[i].ToString()), new Color(1, 1, 1, i == 0 ? 1 : 0));
            (c.display00, c.display01, c.display02, c.display03) = (d[0], d[1], d[2], d[3]);
            Keypad(Play.Part(root, "Door"), "2413", root.GetComponent<LevelController>(), "OpenRoom");
        });
        Play.In("Box").SendMessage("OpenBox");
        var code = "";
        // After each SwitchDisplayMode and 0.6 seconds, exactly one display must be fully opaque,
        // or Single throws. The code is read from the displays rather than written here, so the
        // keypad's 2413 is reached only if the switches show D1, D2, D3 and then D0 again.
        for (int i = 0; i < 4; i++)
        {
            Play.In("Box").SendMessage("SwitchDisplayMode");
            Play.Frames(0.6f);
            code += Enumerable.Range(0, 4).Select(n => Play.In("D" + n).GetComponent<SpriteRenderer>()).Single(r => r.color.a == 1).sprite.name;
        }
        Play.In("Door").SendMessage("ShowKeyboard");
        Type(code);
        Opened(62);
    }

    [Fact]
    public void Level064_TypesTheCodeOnThePanel()
    {
        Play.Start();
        Play.Level(63, root =>
        {
            var c = Play.Part<Level064Controller>(root, "Panel");
            c.controller = root.GetComponent<LevelController>();
            c.miniGame = Play.Part(root, "MiniGame").transform;
            c.buttonCollider = Play.Part<BoxCollider2D>(root, "Button");
            c.greenLights = new[] { Drawn<SpriteRenderer>(root, "G0"), Drawn<SpriteRenderer>(root, "G1"), Drawn<SpriteRenderer>(root, "G2") };
            c.redLights = new[] { Drawn<SpriteRenderer>(root, "R0") };
        });
        var panel = Play.In("Panel");
        panel.SendMessage("ShowMiniGame");
        // Each symbol of 0487 is sent on its own as a one-character string, in order, right after
        // ShowMiniGame and with no frames in between.
        foreach (var symbol in "0487") panel.SendMessage("EnterPasswordSymbol", symbol.ToString());
        Opened(63);
    }

    [Fact]
    public void Level065_SlidesTheLastTileIntoPlace()
    {
        Play.Start();
        Play.Level(64, root =>
        {
            var c = Play.Part<Level065Controller>(root, "Field");
            (c.controller, c.field) = (root.GetComponent<LevelController>(), c.transform);
            // Tiles 0 to 13 sit at the index equal to their requiredId. Tile14 is placed at index
            // 15, and index 14 gets no object and requiredId 15, so these two slots are the only
            // ones whose index and requiredId differ.
            c.cells = new Level065Controller.Cell[16];
            for (int i = 0; i < 15; i++) c.cells[i == 14 ? 15 : i] = new Level065Controller.Cell { cellGameObject = Play.Part(c.gameObject, "Tile" + i), requiredId = i };
            c.cells[14].requiredId = 15;
        });
        // The tap goes straight to OnCellTap with pointerPress set to Tile14, which sits one index
        // past the slot that has no object.
        Play.In("Field").GetComponent<Level065Controller>().OnCellTap(new PointerEventData(null) { pointerPress = Play.In("Field/Tile14") });
        Opened(64);
    }

    [Fact]
    public void Level066_ProgramsTheBotToPowerTheThreeLocks()
    {
        Play.Start();
        Play.Level(65, root =>
        {
            var c = Play.Part<Level066Controller>(root, "Bot");
            c.controller = root.GetComponent<LevelController>();
            // 49 cells are made, and only indices 0, 2, 9 and 16 get a type: the bot and then the
            // three locks.
            c.cells = new Level066Controller.Cell[49];
            (c.cells[0].type, c.cells[2].type, c.cells[9].type, c.cells[16].type) = (Level066Controller.ObjectType.BOT, Level066Controller.ObjectType.LOCK0, Level066Controller.ObjectType.LOCK1, Level066Controller.ObjectType.LOCK2);
            (c.botTransform, c.lock0Transform, c.lock1Transform, c.lock2Transform) = (Play.Part(root, "B").transform, Play.Part(root, "L0").transform, Play.Part(root, "L1").transform, Play.Part(root, "L2").transform);
            (c.lock0SpriteRenderer, c.lock1SpriteRenderer, c.lock2SpriteRenderer) = (c.lock0Transform.gameObject.AddComponent<SpriteRenderer>(), c.lock1Transform.gameObject.AddComponent<SpriteRenderer>(), c.lock2Transform.gameObject.AddComponent<SpriteRenderer>());
            (c.botActiveSpriteRenderer, c.botInactiveSpriteRenderer) = (Drawn<SpriteRenderer>(root, "BotOn"), Drawn<SpriteRenderer>(root, "BotOff"));
        });
        // The program Right, Up, Up, Activate is entered as four messages. Then 4 seconds run
        // before Opened adds its own 3.5.
        foreach (var command in new[] { "Right", "Up", "Up", "Activate" }) Play.In("Bot").SendMessage("EnterCommand" + command);
        Play.Frames(4f);
        Opened(65);
    }

    [Fact]
    public void Level067_SwipesTheSkeletonInItsOrder()
    {
        Play.Start();
        Play.Level(66, root =>
        {
            var s = Play.Part<Level067Skeleton>(root, "Skeleton");
            (s.controller, s.animator) = (root.GetComponent<LevelController>(), s.gameObject.AddComponent<Animator>());
        });
        var skeleton = Play.In("Skeleton").GetComponent<Level067Skeleton>();
        // Each of the seven swipe directions is paired with its position, so the slipped tap can
        // be placed just before the fourth swipe.
        foreach (var (d, i) in new[] { Vector2.left, Vector2.down, Vector2.left, Vector2.right, Vector2.up, Vector2.right, Vector2.down }.Select((d, i) => (d, i)))
        {
            if (i == 3)
            {
                // A tap whose finger slips two pixels up only attacks; the next swipe still counts.
                Swipe(skeleton.gameObject, new Vector2(240, 400), new Vector2(240, 402));
                Assert.True(skeleton.animator.GetTrigger("Attack"));
                skeleton.Unlock();
            }
            // Every swipe runs 100 pixels from the same start point. Unlock is called right after
            // it, so the next swipe is taken without waiting for frames.
            Swipe(skeleton.gameObject, new Vector2(240, 400), new Vector2(240, 400) + d * 100);
            skeleton.Unlock();
        }
        // After the seventh swipe the Die trigger must be set. CompleteLevel is then called
        // directly, before Opened checks the result.
        Assert.True(skeleton.animator.GetTrigger("Die"));
        skeleton.CompleteLevel();
        Opened(66);
    }

    [Fact]
    public void Level068_ThrowsTheItemsInOrderAndUnlocksWithTheKey()
    {
        Play.Start();
        Play.Level(67, root =>
        {
            var c = Play.Part<Level068Controller>(root, "Game");
            var target = Play.Part<Level068HitDetector>(root, "Target", 3, 2);
            target.controller = c;
            c.items = new GameObject[4];
            // Four draggable items, each with a sprite, a collider, a rigidbody and a distance
            // joint, are what gets thrown. The key starts inactive and is the entity the lock
            // requires.
            for (int i = 0; i < 4; i++)
            {
                var item = Drawn<Level068Draggable>(root, "Item" + i, true);
                item.gameObject.AddComponent<Rigidbody2D>();
                item.joint = item.gameObject.AddComponent<DistanceJoint2D>();
                c.items[i] = item.gameObject;
            }
            c.key = Play.Item<Entity>(root, "Key").gameObject;
            c.key.AddComponent<Rigidbody2D>();
            c.key.SetActive(false);
            var lockPart = Drawn<Level058Lock>(root, "Lock", true);
            (lockPart.requiredEntity, lockPart.controller) = (c.key.GetComponent<Entity>(), root.GetComponent<LevelController>());
        });
        // A quick flick up and to the left, let go at once, throws the item that way.
        var flicked = Play.In("Item0");
        Vector2 at = Camera.main.WorldToScreenPoint(flicked.transform.position);
        Swipe(flicked, at, at + new Vector2(-100, 50));
        Assert.True(flicked.GetComponent<Rigidbody2D>().velocity.x < 0);
        // The speed is reset so the flick's velocity does not carry into the drag checks below.
        flicked.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        for (int i = 0; i < 4; i++)
        {
            var item = Play.In("Item" + i);
            Play.Drag(item, new Vector3(3, 2, 0));
            // Pulled to the chute by its joint and let go there, thrown on up and to the right.
            Assert.True(Vector2.Distance(new Vector2(3, 2), item.GetComponent<DistanceJoint2D>().connectedAnchor) < 0.01f);
            var v = item.GetComponent<Rigidbody2D>().velocity;
            Assert.True(v.x > 0 && v.y > 0);
            // The hit is reported by sending OnTriggerEnter2D with the item's collider straight to
            // the target, so each item counts without any physics contact.
            Play.In("Target").SendMessage("OnTriggerEnter2D", item.GetComponent<Collider2D>());
        }
        // After all four hits the key must be possible to take. Tapping the lock with the key
        // selected finishes the level.
        Take("Key", 0);
        Play.Tap(Play.In("Lock"));
        Opened(67);
    }

    [Fact]
    public void Level069_HeatsTheLockAndBreaksItWithTheHammer()
    {
        Play.Start();
        Play.Level(68, root =>
        {
            var c = Play.Part<Level069Controller>(root, "Chain");
            c.controller = root.GetComponent<LevelController>();
            (c.lockRenderer, c.hotLockRenderer, c.chainRenderer) = (Drawn<SpriteRenderer>(root, "Lock", true), Drawn<SpriteRenderer>(root, "HotLock"), c.gameObject.AddComponent<SpriteRenderer>());
            (c.weldingToolEntity, c.hammerEntity) = (Play.Item<Entity>(root, "Welder"), Play.Item<Entity>(root, "Hammer"));
        });
        // The welder is used on the lock first. After 1.2 seconds the hammer, taken into the same
        // cell 0, is used on it.
        Take("Welder", 0);
        Play.In("Chain").SendMessage("OnLockTap");
        Play.Frames(1.2f);
        Take("Hammer", 0);
        Play.In("Chain").SendMessage("OnLockTap");
        Opened(68);
    }

    [Fact]
    public void Level071_SetsEachWeightToItsHeight()
    {
        Play.Start();
        Play.Level(70, root =>
        {
            var c = Play.Part<Level071Controller>(root, "Scales");
            c.controller = root.GetComponent<LevelController>();
            c.weights = new[] { Drawn<Level071Weight>(root, "W0", true), Drawn<Level071Weight>(root, "W1", true) };
            // W0 requires index 1 and W1 requires index 2, and both point back at the scales
            // controller.
            for (int i = 0; i < 2; i++) (c.weights[i].controller, c.weights[i].requiredIndex) = (c, i + 1);
        });
        // W0 is tapped while W1 still moves into its place: the room opens once, when W0 stops.
        foreach (var (weight, wait) in new[] { ("W1", 1.1f), ("W1", 0.5f), ("W0", 1.1f) })
        {
            Play.Tap(Play.In(weight));
            Play.Frames(wait);
        }
        Opened(70);
        // Despite the overlapping taps above, exactly one level_end with success=1 may appear.
        Assert.Single(Play.Said, "analytics: level_end level=70 success=1");
    }

    [Fact]
    public void Level072_OpensTheBoxAndUsesTheKeyInside()
    {
        Play.Start();
        Play.Level(71, root =>
        {
            var box = Drawn<Level072Box>(root, "Box", true);
            box.targetEntity = Play.Item<Entity>(root, "Crowbar");
            box.boxOpened = Drawn<SpriteRenderer>(root, "BoxOpened");
            box.boxOpened.gameObject.SetActive(false);
            // The key lives under BoxOpened, which starts inactive, and it is later taken through
            // the path BoxOpened/Key.
            var lockPart = Drawn<Level058Lock>(root, "Lock", true);
            (lockPart.requiredEntity, lockPart.controller) = (Play.Item<Entity>(box.boxOpened.gameObject, "Key"), root.GetComponent<LevelController>());
        });
        Take("Crowbar", 0);
        Play.Tap(Play.In("Box"));
        Play.Frames(1.2f);
        Take("BoxOpened/Key", 0);
        Play.Tap(Play.In("Lock"));
        Opened(71);
    }

    [Fact]
    public void Level077_OpensTheCabinetTearsThePosterAndPumpsTheJack()
    {
        Play.Start();
        Play.Level(76, root =>
        {
            var doors = Drawn<Level077Doors>(root, "Cabinet", true);
            (doors.requiredEntity, doors.leftDoor, doors.rightDoor) = (Play.Item<Entity>(root, "Wrench"), Play.Part(root, "CabinetLeft").transform, Play.Part(root, "CabinetRight").transform);
            (doors.leftTargetX, doors.rightTargetX) = (-1, 1);
            Drawn<Level077Poster>(root, "Poster", true).brokenSpriteRenderer = Drawn<SpriteRenderer>(root, "PosterTorn");
            doors.pompEntity = Play.Item<Entity>(root, "Pomp");
            var jack = Drawn<Level077Jack>(root, "Jack", true);
            (jack.pompLeft, jack.pompRight, jack.controller) = (Play.Part(jack.gameObject, "WheelsLeft").transform, Play.Part(jack.gameObject, "WheelsRight").transform, root.GetComponent<LevelController>());
            (jack.doorLeft, jack.doorRight, doors.jack) = (root.transform.Find("DoorLeft"), root.transform.Find("DoorRight"), jack.gameObject);
            // The jack starts inactive and is held by the cabinet's doors component, which is
            // tapped a second time with the pump selected.
            jack.gameObject.SetActive(false);
        });
        Take("Wrench", 0);
        Play.Tap(Play.In("Cabinet"));
        Play.Frames(1.1f);
        // Between the two cabinet taps, the poster is swiped 100 pixels straight up.
        Swipe(Play.In("Poster"), new Vector2(200, 300), new Vector2(200, 400));
        Take("Pomp", 1);
        Play.Tap(Play.In("Cabinet"));
        // Only a pointer-down reaches the jack, with no position and no matching pointer-up.
        ExecuteEvents.Execute(Play.In("Jack"), new PointerEventData(null), ExecuteEvents.pointerDownHandler);
        Opened(76);
    }

    [Fact]
    public void Level078_CleansTheAlgaPlacesThePipesAndWeldsThem()
    {
        Play.Start();
        Play.Level(77, root =>
        {
            Drawn<Level078Alga>(root, "Alga", true).requiredEntity = Play.Item<Entity>(root, "Brush");
            var pipe = Drawn<Level078Pipe>(root, "Pipe", true);
            (pipe.pipePart00, pipe.pipePart01, pipe.weldingTool) = (Play.Item<Entity>(root, "Part0"), Play.Item<Entity>(root, "Part1"), Play.Item<Entity>(root, "Welder"));
            (pipe.steam00, pipe.steam01) = (Play.Part(root, "Steam0").transform, Play.Part(root, "Steam1").transform);
            (pipe.pipe00, pipe.pipe01, pipe.hot00, pipe.hot01) = (Drawn<SpriteRenderer>(root, "P0"), Drawn<SpriteRenderer>(root, "P1"), Drawn<SpriteRenderer>(root, "H0"), Drawn<SpriteRenderer>(root, "H1"));
            pipe.controller = root.GetComponent<LevelController>();
        });
        Take("Brush", 0);
        Play.Tap(Play.In("Alga"));
        // The two pipe parts and then the welder are each taken into cell 0 and used on the pipe,
        // in that order and with no frames between the steps.
        foreach (var item in new[] { "Part0", "Part1", "Welder" })
        {
            Take(item, 0);
            Play.Tap(Play.In("Pipe"));
        }
        Opened(77);
    }

    [Fact]
    public void Level079_TypesTheCodeOnTheKeypad()
    {
        Play.Start();
        Play.Level(78, root =>
        {
            var k = Drawn<Level079Keyboard>(root, "Keyboard", true);
            (k.tip, k.controller) = (Play.Part(root, "Tip").transform, root.GetComponent<LevelController>());
            // The keypad sits on the keyboard's own object. When 7105 is entered, it sends
            // OnLevelOpened to the Level079Keyboard there.
            Keypad(k.gameObject, "7105", k, "OnLevelOpened");
        });
        // The keyboard is tapped before any key, and the code is then pressed key by key.
        Play.Tap(Play.In("Keyboard"));
        Type("7105");
        Opened(78);
    }
}
