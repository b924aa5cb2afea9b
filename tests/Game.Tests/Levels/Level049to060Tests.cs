/*
 * Plays levels 49 to 58 and level 60. Each test builds the scene inside Play.Level, acts it out
 * with taps, drags, simulated shaking and waits, and checks with Opened that the level counts as
 * done. Sprite makes a sprite object with a box collider so it can be tapped. Off deactivates an
 * object and returns it, so setup code can chain it. Use follows the inventory route: tap the
 * item, wait for it to arrive, select a cell by index, tap the target. Shake changes
 * Input.acceleration every thirtieth of a second and then zeroes it.
 */
using UnityEngine;
using Xunit;

public class Level049to060Tests
{
    /// <summary>
    /// Most tappable parts in these scenes are made here, so each renderer comes with a
    /// BoxCollider2D. x and y are passed to Play.Part as the position.
    /// </summary>
    static SpriteRenderer Sprite(GameObject parent, string name, float x = 0, float y = 0)
    {
        var renderer = Play.Part<SpriteRenderer>(parent, name, x, y);
        renderer.gameObject.AddComponent<BoxCollider2D>();
        return renderer;
    }

    /// <summary>
    /// Returns the same object, so that a deactivated part can still be assigned or extended in one
    /// expression.
    /// </summary>
    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // Taps a level item, lets it fly into the inventory, selects its cell and taps the target.
    static void Use(string item, int cell, string target)
    {
        Play.Tap(Play.In(item));
        // Waits one second so the item has reached the inventory before its cell is selected.
        Play.Frames(1f);
        // The cell is chosen by index. An item that arrives while another cell is still taken uses
        // 1, as the key in level 55 does.
        Play.Select(cell);
        Play.Tap(Play.In(target));
    }

    /// <summary>
    /// Taps only the keys. The keypad must already be showing, whether through a tap on its object
    /// or a message.
    /// </summary>
    static void Keys(string code)
    {
        foreach (var c in code) Play.Tap("Key" + c);
    }

    // Turns the device a little every frame, as a shaking hand does.
    static void Shake(float seconds)
    {
        // Runs seconds times 30 steps of 1/30 each, so 1.5 gives 45 steps. x and y follow sin and
        // cos of the step index, and z stays -1.
        for (int i = 0; i < seconds * 30; i++)
        {
            Input.acceleration = new Vector3(Mathf.Sin(i), Mathf.Cos(i), -1f);
            Play.Frames(1 / 30f);
        }
        // Zeroes acceleration so the steps after the shaking see no movement.
        Input.acceleration = Vector3.zero;
    }

    /// <summary>
    /// Waits the given time first, because openings in different levels take different lengths. It
    /// then requires state 2 for the level and state 1 for the next one.
    /// </summary>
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
            // Shaft0 needs size 1 and Shaft1 needs size 2.
            field.shafts[0].requiredSize = 1;
            field.shafts[1].requiredSize = 2;
            var box = Sprite(root, "Box", 0, -2).gameObject.AddComponent<Level049Box>();
            box.cogs = new Level049Cog[2];
            for (int i = 0; i < 2; i++)
            {
                var cog = Play.Part<Level049CogOnFloor>(root, "FloorCog" + i, 2 + i, -2);
                (cog.box, cog.gameObject.AddComponent<BoxCollider2D>().size) = (box, new Vector2(0.5f, 0.5f));
                // Cog i has size 2 - i, so Cog0 is size 2 and Cog1 is size 1. Both start inactive.
                box.cogs[i] = Off(Sprite(root, "Cog" + i, i, -2).gameObject).AddComponent<Level049Cog>();
                box.cogs[i].size = 2 - i;
                box.cogs[i].field = field;
            }
        });
        Play.Tap(Play.In("Box"));
        // A second tap on a cog that is already flying in puts no second cog in the box.
        Play.Tap(Play.In("FloorCog0"));
        Play.Frames(0.1f);
        Play.Tap(Play.In("FloorCog0"));
        Play.Frames(1.5f);
        // After two taps on FloorCog0, Cog1 must still be inactive.
        Assert.False(Play.In("Cog1").activeSelf);
        Play.Tap(Play.In("FloorCog1"));
        Play.Frames(1.5f);
        // Cog0 (size 2) goes to Shaft1, which needs 2. Cog1 (size 1) is dropped 0.2 off in x and y
        // from Shaft0, which needs 1, so a drop near the shaft must also count.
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
            // On a correct code, the keypad calls OpenRoom directly on the LevelController.
            keypad.onValidPasswordEnteredComponent = root.GetComponent<LevelController>();
            keypad.onValidPasswordEntered = "OpenRoom";
        });
        Play.Tap(Play.In("Board"));
        Play.Tap(Play.In("Tip"));
        // After the board and the tip are tapped, the board must have its Move trigger set.
        Assert.True(Play.In("Board").GetComponent<Animator>().GetTrigger("Move"));
        // The keypad is shown by a message here, not by a tap.
        Play.In("Keypad").SendMessage("ShowKeyboard");
        Keys("5081");
        Opened(49, 1.5f);
    }

    [Fact]
    public void Level051_TheCodeOpensTheSafeAndItsCardTheScanner()
    {
        Play.Start();
        Play.Level(50, root =>
        {
            var safe = Sprite(root, "Safe").gameObject.AddComponent<Level051Safe>();
            safe.safeClosed = Play.Part(root, "SafeClosed");
            safe.safeOpened = Off(Play.Part(root, "SafeOpened"));
            var keypad = safe.gameObject.AddComponent<LevelKeyboardController>();
            keypad.validPassword = "2741";
            keypad.onValidPasswordEnteredComponent = safe;
            // This keypad sits on the safe and calls the safe's OpenSafe rather than the level.
            keypad.onValidPasswordEntered = "OpenSafe";
            var scaner = Sprite(root, "Scaner").gameObject.AddComponent<Level51Scaner>();
            // The card is a child of SafeOpened, which starts inactive. The path SafeOpened/Card
            // finds it.
            scaner.requiredEntity = Play.Item<Entity>(safe.safeOpened, "Card");
            scaner.levelController = root.GetComponent<LevelController>();
        });
        Play.Tap(Play.In("Safe"));
        Keys("2741");
        Use("SafeOpened/Card", 0, "Scaner");
        Opened(50, 1.5f);
    }

    [Fact]
    public void Level052_TheRedBallIsMovedAlongTheLinkedCells()
    {
        Play.Start();
        Play.Level(51, root =>
        {
            var box = Sprite(root, "Box").gameObject.AddComponent<Level052Box>();
            box.boxClosed = Play.Part<SpriteRenderer>(root, "BoxClosed").gameObject;
            box.boxOpened = Off(Sprite(root, "BoxOpened").gameObject);
            var field = Play.Part<Level052Controller>(root, "Field");
            box.boxOpened.AddComponent<Level052BoxOpened>().field = field.gameObject;
            // The field starts scaled to zero, and the opened box refers to it.
            field.transform.localScale = Vector3.zero;
            field.controller = root.GetComponent<LevelController>();
            field.cells = new Level052Cell[3];
            for (int i = 0; i < 3; i++)
            {
                field.cells[i] = Sprite(field.gameObject, "Cell" + i, i, 0).gameObject.AddComponent<Level052Cell>();
                field.cells[i].controller = field;
                // Only Cell2 requires a RED ball.
                field.cells[i].requiredBallType = i == 2 ? Level052Ball.Type.RED : Level052Ball.Type.NONE;
            }
            // The ball starts in Cell0.
            field.cells[0].ball = Play.Part<Level052Ball>(field.cells[0].gameObject, "Ball");
            // The links make a chain 0, 1, 2, in which each cell links only to its neighbours.
            field.cells[0].linkedCells = new[] { field.cells[1] };
            field.cells[1].linkedCells = new[] { field.cells[0], field.cells[2] };
            field.cells[2].linkedCells = new[] { field.cells[1] };
        });
        Play.Tap(Play.In("Box"));
        Play.Frames(0.6f);
        Play.Tap(Play.In("BoxOpened"));
        Play.Frames(1f);
        // The cells are tapped in the order 0, 1, 1, 2, with 0.6 of play after each tap.
        foreach (var cell in new[] { 0, 1, 1, 2 })
        {
            Play.Tap(Play.In("Field/Cell" + cell));
            Play.Frames(0.6f);
        }
        Opened(51, 2f);
    }

    [Fact]
    public void Level053_TheWireOnTheCutUnlocksTheButton()
    {
        Play.Start();
        Play.Level(52, root =>
        {
            var button = Sprite(root, "Button").gameObject.AddComponent<Level053Button>();
            button.redLight = Play.Part<SpriteRenderer>(root, "RedLight");
            button.controller = root.GetComponent<LevelController>();
            var cut = Sprite(root, "Cut").gameObject.AddComponent<Level053Cut>();
            cut.button = button;
            cut.requiredEntity = Play.Item<Entity>(root, "Wire");
        });
        // The button is tapped once before the wire is placed. After the cut, a second tap
        // follows.
        Play.Tap(Play.In("Button"));
        Play.Frames(1.2f);
        Use("Wire", 0, "Cut");
        Play.Frames(1.2f);
        Play.Tap(Play.In("Button"));
        Opened(52, 1.5f);
    }

    [Fact]
    public void Level054_ShakingDropsThePictureAndTheHandleLightsTheBoxOpen()
    {
        Play.Start();
        Play.Level(53, root =>
        {
            Play.Part<Level054Picture>(root, "Picture");
            var box = Sprite(root, "Box").gameObject.AddComponent<Level054Box>();
            var panel = Off(Play.Part(root, "Panel"));
            // The panel starts inactive and scaled to zero, and it holds the handle and the
            // lights.
            panel.transform.localScale = Vector3.zero;
            box.handle = Sprite(panel, "Handle").gameObject.AddComponent<Level054Handle>();
            // The handle component starts disabled.
            box.handle.enabled = false;
            box.handle.boxClosed = Play.Part(root, "BoxClosed");
            box.handle.boxOpened = Off(Play.Part(root, "BoxOpened"));
            box.handle.lights = new Level054Light[12];
            for (int i = 0; i < 12; i++)
            {
                box.handle.lights[i] = Play.Part<SpriteRenderer>(panel, "Light" + i).gameObject.AddComponent<Level054Light>();
                // There are twelve lights, and Light1 is the only one whose requiredState is true.
                box.handle.lights[i].requiredState = i == 1;
            }
            var door = Sprite(root, "Door").gameObject.AddComponent<Level054Door>();
            door.requiredEntity = Play.Item<Entity>(box.handle.boxOpened, "Key");
            door.levelController = root.GetComponent<LevelController>();
        });
        Shake(1.5f);
        Play.Frames(1f);
        // After 1.5 of shaking and 1 more of play, the picture must sit at local y -1.04, to two
        // decimals.
        Assert.Equal(-1.04f, Play.In("Picture").transform.localPosition.y, 2);
        Play.Tap(Play.In("Box"));
        Play.Tap(Play.In("Panel/Handle"));
        Play.Frames(3f);
        Use("BoxOpened/Key", 0, "Door");
        Opened(53, 1.5f);
    }

    [Fact]
    public void Level055_TheArmedGunShootsBothCeilingLocks()
    {
        Play.Start();
        Play.Level(54, root =>
        {
            Play.Part<Level055Barrel>(root, "Barrel");
            var ceil = Sprite(root, "Ceil").gameObject.AddComponent<Level055Ceil>();
            ceil.box = Sprite(root, "Box", 0, 1).gameObject.AddComponent<Level055Box>();
            var gun = Sprite(root, "Gun").gameObject.AddComponent<Level055Gun>();
            gun.requiredEntity = Play.Item<Entity>(root, "Bullets");
            gun.armedGunEntity = Play.Item<Entity>(root, "ArmedGun");
            Off(gun.armedGunEntity.gameObject);
            var locks = new Level055Lock[2];
            for (int i = 0; i < 2; i++)
            {
                locks[i] = Sprite(root, "Lock" + i).gameObject.AddComponent<Level055Lock>();
                locks[i].requiredEntity = gun.armedGunEntity;
                locks[i].explodeEffect = Play.Part<ParticleSystem>(root, "Explosion" + i);
                locks[i].ceil = ceil;
            }
            ceil.lock00 = locks[0].gameObject;
            ceil.lock01 = locks[1].gameObject;
            // The key that the ceiling hid opens the door, a lock of the kind level 54 uses.
            var door = Sprite(root, "Door").gameObject.AddComponent<Level054Door>();
            door.requiredEntity = Play.Item<Entity>(root, "Key");
            door.levelController = root.GetComponent<LevelController>();
        });
        // An x-only acceleration of 1 is held for 1.5 and then zeroed before any item is used.
        Input.acceleration = new Vector3(1f, 0f, 0f);
        Play.Frames(1.5f);
        Input.acceleration = Vector3.zero;
        Use("Bullets", 0, "Gun");
        Use("ArmedGun", 0, "Lock0");
        // Lock1 is only tapped, with the armed gun still selected from the previous step.
        Play.Tap(Play.In("Lock1"));
        Play.Frames(3.5f);
        // Neither lock may still be active.
        Assert.False(Play.In("Lock0").activeSelf || Play.In("Lock1").activeSelf);
        // The ceiling's x scale must reach 0, to three decimals.
        Assert.Equal(0f, Play.In("Ceil").transform.localScale.x, 3);
        var box = Play.In("Box");
        // The box starts at y 1 and must end between -1.46 and -1.14, with its collider turned
        // off.
        Assert.InRange(box.transform.localPosition.y, -1.46f, -1.14f);
        Assert.False(box.GetComponent<Collider2D>().enabled);
        // The key is selected from cell 1, because cell 0 is still taken when the key arrives.
        Use("Key", 1, "Door");
        Opened(54, 1.5f);
    }

    [Fact]
    public void Level056_TheMoleculesUnderTheMicroscopeFillTheBottleThatBreaksTheDoor()
    {
        Play.Start();
        Play.Level(55, root =>
        {
            var table = Sprite(root, "Table").gameObject.AddComponent<Level056Table>();
            table.requiredEntity = Play.Item<Entity>(root, "Bottle");
            table.emptyBottle = Off(Play.Part(root, "EmptyBottle"));
            table.fullBottle = Off(Play.Item<Entity>(root, "FullBottle").gameObject);
            var scope = table.microscope = Play.Part<Level056Microscope>(root, "Microscope");
            scope.transform.localScale = Vector3.zero;
            scope.table = table;
            scope.holders = new Level056MoleculeHolder[2];
            for (int i = 0; i < 2; i++)
            {
                scope.holders[i] = Play.Part<Level056MoleculeHolder>(scope.gameObject, "Holder" + i, i, 1);
                // Holder0 requires H and Holder1 requires O.
                scope.holders[i].requiredType = i == 0 ? Level056Molecule.Type.H : Level056Molecule.Type.O;
                var molecule = Sprite(scope.gameObject, "Molecule" + i, i, -1).gameObject.AddComponent<Level056Molecule>();
                // Molecule0 is O and Molecule1 is H, so each one is dragged to the holder with the
                // other index.
                molecule.type = i == 0 ? Level056Molecule.Type.O : Level056Molecule.Type.H;
                molecule.microscope = scope;
            }
            var door = Sprite(root, "Door").gameObject.AddComponent<Level056Door>();
            door.doorLeft = Play.Part<SpriteRenderer>(door.gameObject, "Left");
            door.doorRight = Play.Part<SpriteRenderer>(door.gameObject, "Right");
            door.smoke = Play.Part<SpriteRenderer>(door.gameObject, "Smoke");
            // The door accepts the full bottle that the table reveals, not the empty one.
            door.requiredEntity = table.fullBottle.GetComponent<Entity>();
            door.controller = root.GetComponent<LevelController>();
        });
        Use("Bottle", 0, "Table");
        Play.Tap(Play.In("Table"));
        Play.Frames(0.6f);
        Play.Drag(Play.In("Microscope/Molecule0"), Play.In("Microscope/Holder1").transform.position);
        Play.Drag(Play.In("Microscope/Molecule1"), Play.In("Microscope/Holder0").transform.position);
        Play.Frames(0.6f);
        Use("FullBottle", 0, "Door");
        Opened(55, 4f);
    }

    /// <summary>
    /// Builds a 5 by 5 board in which cell i sits at column i % 5 and row -(i / 5). For example,
    /// Cell23 is at (3, -4). Returns the board's Level057Controller.
    /// </summary>
    static Level057Controller Level057()
    {
        Play.Start();
        Play.Level(56, root =>
        {
            var board = Play.Part<Level057Controller>(root, "Board");
            // The board starts scaled to zero.
            board.transform.localScale = Vector3.zero;
            for (int i = 0; i < 25; i++)
                Play.Part<SpriteRenderer>(board.gameObject, "Cell" + i, i % 5, -(i / 5)).gameObject.AddComponent<Level057Cell>().controller = board;
            var mage = board.mage = Sprite(root, "Mage").gameObject.AddComponent<Level057Mage>();
            mage.funnyMage = Play.Part<SpriteRenderer>(root, "FunnyMage");
            mage.gameController = board;
            mage.controller = root.GetComponent<LevelController>();
        });
        return Play.In("Board").GetComponent<Level057Controller>();
    }

    [Fact]
    public void Level057_TheMageIsBeatenWithAPlannedLine()
    {
        Level057();
        // The mage is tapped first, then 1.1 of play passes before any cell is tapped.
        Play.Tap(Play.In("Mage"));
        Play.Frames(1.1f);
        // The mage answers in the line of each X, middle first; the bottom row's four X win,
        // the last placed inside the run.
        foreach (var cell in new[] { 0, 1, 6, 23, 20, 21, 22 })
            Play.Tap(Play.In("Board/Cell" + cell));
        // Waits 3.5 before the state checks.
        Opened(56, 3.5f);
    }

    [Fact]
    public void Level058_ShakingDropsTheHeadAndItsKeyOpensTheLock()
    {
        Play.Start();
        Play.Level(57, root =>
        {
            Sprite(root, "Head", 0, 1).gameObject.AddComponent<Level058Head>();
            var lck = Sprite(root, "Lock").gameObject.AddComponent<Level058Lock>();
            lck.requiredEntity = Play.Item<Entity>(root, "Key");
            lck.controller = root.GetComponent<LevelController>();
        });
        Shake(1.5f);
        Play.Frames(1.5f);
        // After 1.5 of shaking and 1.5 more of play, the head, which started at y 1, must sit at
        // local y -1.157, to two decimals.
        Assert.Equal(-1.157f, Play.In("Head").transform.localPosition.y, 2);
        Use("Key", 0, "Lock");
        Opened(57, 2.5f);
    }

    [Fact]
    public void Level060_TheParrotsSingTheMelodyBack()
    {
        Play.Start();
        Play.Level(59, root =>
        {
            var melody = Play.Part<Level060Controller>(root, "Controller");
            melody.controller = root.GetComponent<LevelController>();
            melody.playButton = Play.Part<SpriteRenderer>(root, "PlayMelody");
            var parrots = new Level060Parrot[4];
            for (int i = 0; i < 4; i++)
            {
                parrots[i] = Sprite(root, "Parrot" + i, i, 0).gameObject.AddComponent<Level060Parrot>();
                // Each parrot's symbol is its index as text, "0" to "3".
                parrots[i].symbol = i.ToString();
                parrots[i].controller = melody;
                parrots[i].stateNormal = Play.Part(parrots[i].gameObject, "Normal");
                parrots[i].stateSign = Off(Play.Part(parrots[i].gameObject, "Sign"));
                parrots[i].source = parrots[i].gameObject.AddComponent<AudioSource>();
            }
            melody.parrot00 = parrots[0];
            melody.parrot01 = parrots[1];
            melody.parrot02 = parrots[2];
            melody.parrot03 = parrots[3];
        });
        // The melody is started by a message, and 7 of play passes before any parrot is tapped.
        Play.In("Controller").SendMessage("PlayMelody");
        Play.Frames(7f);
        // Ten taps follow the string 0123120231, and each character names Parrot0 to Parrot3.
        foreach (var symbol in "0123120231") Play.Tap(Play.In("Parrot" + symbol));
        Opened(59, 1.5f);
    }
}
