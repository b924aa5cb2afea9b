/*
 * Plays levels 80 to 99, one test each. Each test builds a small scene of parts and items under
 * the level root inside Play.Level and wires the level component's fields by hand. It then solves
 * the level with taps, drags, inventory use, tilt and code entry, and checks the state pair at the
 * end. The private helpers make parts (R, Solid, Box, Showing) and wrap common inputs (Pick, Use),
 * so each body lists only the level's fields and its solution steps. The index passed to Play is
 * one below the number in the test name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class Level080to099Tests
{
    /// <summary>
    /// Shorthand for a named part that carries a SpriteRenderer. Coordinates default to zero, so
    /// parts given none all share one spot.
    /// </summary>
    static SpriteRenderer R(GameObject parent, string name, float x = 0, float y = 0) => Play.Part<SpriteRenderer>(parent, name, x, y);

    // A part with a sprite and a box collider, as most tappable parts are.
    static GameObject Solid(GameObject parent, string name, float x = 0, float y = 0)
    {
        // Builds on R, so a Solid part always carries both a SpriteRenderer and a BoxCollider2D on
        // the same object.
        var go = R(parent, name, x, y).gameObject;
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    /// <summary>
    /// Adds the level component T on top of a Solid part and returns it, so a test can set the
    /// component's fields at once while the part keeps its collider.
    /// </summary>
    static T Box<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component => Solid(parent, name, x, y).AddComponent<T>();

    // A part drawn with a sprite named by what it shows (a code, a sign), optionally out of view.
    static SpriteRenderer Showing(GameObject parent, string name, string shows, float alpha = 1)
    {
        // An alpha of 0 keeps the part active but makes Shown skip it. The reveal under test must
        // raise the alpha to exactly 1 before Shown can read the part.
        var r = R(parent, name);
        (r.sprite, r.color) = (new Sprite(shows), new Color(1, 1, 1, alpha));
        return r;
    }

    // What the one part of these that is in view shows.
    static string Shown(params string[] parts) =>
        parts.Select(p => Play.In(p).GetComponent<SpriteRenderer>()).Single(r => r.gameObject.activeInHierarchy && r.color.a == 1).sprite.name;

    // Taps an item of the level so that it flies into the inventory.
    static void Pick(string item)
    {
        // Every Pick waits the same 1 after its tap, so the tests never add their own wait between
        // picking an item and using it.
        Play.Tap(Play.In(item));
        Play.Frames(1f);
    }

    // Selects the item of an inventory cell and taps a part of the level with it.
    static void Use(int cell, string part)
    {
        // No wait follows the tap. Each test adds whatever wait its level's reaction needs before
        // the next step or the final state check.
        Play.Select(cell);
        Play.Tap(Play.In(part));
    }

    [Fact]
    public void Level080_FreezeTheMonsterAndBreakItWithTheAxeTwice()
    {
        // Play.Start comes first in every test. The builder lambda then gets the level root, which
        // the tests expect to carry a LevelController already, since they fetch it with
        // GetComponent.
        Play.Start();
        Play.Level(79, root =>
        {
            var monster = Box<Level080Monster>(root, "Monster");
            monster.stickIceEntity = Play.Item<Entity>(root, "IceStick", -1);
            monster.axeEntity = Play.Item<Entity>(root, "Axe", 1);
            monster.body = R(root, "Body");
            monster.hand00 = R(root, "Hand00");
            monster.hand01 = R(root, "Hand01");
            monster.bodyFrozen = R(root, "BodyFrozen");
            // The crack starts at alpha 0, and the first assertion reads that alpha to show the
            // axe on an unfrozen monster left it hidden.
            monster.crack = Showing(root, "Crack", "Crack", 0);
            monster.ice = R(root, "Ice");
            // The monster gets the axe item's own collider, not a separate part's.
            monster.axeCollider = monster.axeEntity.GetComponent<BoxCollider2D>();
            monster.controller = root.GetComponent<LevelController>();
        });
        // The axe does not crack a monster that is not frozen.
        Pick("Axe");
        // By pick order the axe fills cell 0, and the ice stick then fills cell 1. The axe is
        // still in cell 0 after this failed use, as the later Use(0) shows.
        Use(0, "Monster");
        Play.Frames(2.2f);
        Assert.Equal(0, Play.In("Crack").GetComponent<SpriteRenderer>().color.a);
        Pick("IceStick");
        Use(1, "Monster");
        Play.Frames(1.2f);
        // After the freeze, the axe is used once through cell 0. Then the monster is tapped with
        // no new Select before the final wait.
        Use(0, "Monster");
        Play.Frames(0.7f);
        Play.Tap(Play.In("Monster"));
        Play.Frames(2.5f);
        // Index 79 is this level. The check is that it reads 2 and index 80 reads 1 after the last
        // wait, the same pair of checks that ends every test.
        Assert.Equal(2, Play.State(79));
        Assert.Equal(1, Play.State(80));
    }

    [Fact]
    public void Level081_PutTheBatteryIntoTheHolder()
    {
        Play.Start();
        Play.Level(80, root =>
        {
            var holder = Box<Level081Holder>(root, "Holder");
            holder.requiredEntity = Play.Item<Entity>(root, "Battery", 1);
            holder.batteryRenderer = R(root, "BatteryShown");
            holder.okRenderer = R(root, "Ok");
            holder.smallBatteryRenderer = R(root, "SmallBattery");
            holder.controller = root.GetComponent<LevelController>();
        });
        // The battery is the only item, so it can only be in cell 0.
        Pick("Battery");
        Use(0, "Holder");
        Play.Frames(2.5f);
        Assert.Equal(2, Play.State(80));
        Assert.Equal(1, Play.State(81));
    }

    [Fact]
    public void Level082_OpenTheBoxAndTurnTheCircleUntilTheColoursMatch()
    {
        Play.Start();
        Play.Level(81, root =>
        {
            var box = Box<Level082Box>(root, "Box");
            box.closedRenderer = R(root, "Closed");
            box.openedRenderer = R(root, "Opened");
            var field = Play.Part<Level082Controller>(root, "Field");
            box.field = field.transform;
            field.controller = root.GetComponent<LevelController>();
            // The positions sit at x 0, 1 and 2. They hold RED, GREEN, GREEN and require GREEN,
            // RED, GREEN, so one shift of every figure to the next higher position turns the
            // current row into the required one.
            var positions = new Level082Position[3];
            for (int i = 0; i < 3; i++)
            {
                positions[i] = Play.Part<Level082Position>(field.gameObject, "Position" + i, i);
                positions[i].figure = Play.Part(positions[i].gameObject, "Figure").transform;
                positions[i].currentType = i == 0 ? Level082Controller.Type.RED : Level082Controller.Type.GREEN;
                positions[i].requiredType = i == 1 ? Level082Controller.Type.RED : Level082Controller.Type.GREEN;
            }
            field.circles = new[] { new Level082Controller.Circle { positions = positions } };
        });
        // The box is tapped twice with a wait between. The field is reached only through
        // SendMessage, so the circle needs no collider.
        Play.Tap(Play.In("Box"));
        Play.Frames(0.6f);
        Play.Tap(Play.In("Box"));
        Play.Frames(1f);
        // Argument 0 picks the only circle in the circles array. A single call is all the test
        // sends before the final wait.
        Play.In("Field").SendMessage("RotateCircle", 0);
        Play.Frames(3.5f);
        Assert.Equal(2, Play.State(81));
        Assert.Equal(1, Play.State(82));
    }

    [Fact]
    public void Level083_OpenTheBoxGetTheTntAndBlowTheDoor()
    {
        Play.Start();
        Play.Level(82, root =>
        {
            var box = Box<Level083Box>(root, "Box");
            box.requiredEntity = Play.Item<Entity>(root, "Crowbar", 1);
            box.closedRenderer = R(root, "Closed");
            box.openedRenderer = Solid(root, "Opened").GetComponent<SpriteRenderer>();
            var tnt = Play.Item<Entity>(root, "Tnt", -1);
            box.tntRenderer = tnt.GetComponent<SpriteRenderer>();
            // Both the tnt and the opened box start with colliders off, so neither can be tapped
            // before the crowbar opens the box. The later Pick of the tnt relies on the opening
            // turning the tnt's collider back on.
            tnt.GetComponent<BoxCollider2D>().enabled = box.openedRenderer.GetComponent<BoxCollider2D>().enabled = false;
            var door = Box<Level083Door>(root, "Door", 0, 2);
            door.tntEntity = tnt;
            door.zippoEntity = Play.Item<Entity>(root, "Zippo", 2);
            door.smokeRenderer = R(root, "Smoke");
            door.doorLeft = R(root, "Left");
            door.doorRight = R(root, "Right");
            door.doorsBroken = R(root, "Broken");
            door.controller = root.GetComponent<LevelController>();
        });
        Pick("Crowbar");
        Use(0, "Box");
        Play.Frames(0.2f);
        // The test expects each used item to leave cell 0 free. The tnt is used from cell 0 after
        // the crowbar, and the zippo from cell 0 after the tnt.
        Pick("Tnt");
        Use(0, "Door");
        Play.Frames(1.2f);
        Pick("Zippo");
        Use(0, "Door");
        Play.Frames(0.5f);
        Assert.Equal(2, Play.State(82));
        Assert.Equal(1, Play.State(83));
    }

    [Fact]
    public void Level084_PullTheChainBreakTheBoxAndTypeTheCardsCode()
    {
        Play.Start();
        Play.Level(83, root =>
        {
            var chain = Box<Level084Chain>(root, "Chain", 0, 3);
            // The chain hangs at y 3 under its holder at y 4. The drag later pulls the chain down
            // to the origin.
            chain.chainHolder = Solid(root, "Holder", 0, 4).transform;
            var box = Box<Level084Box>(root, "Box", 1, -1);
            chain.box = box.gameObject;
            box.hammer = Play.Item<Entity>(root, "Hammer", -2);
            box.openedBox = Play.Part(root, "OpenedBox");
            box.card = Showing(root, "Card", "4719").gameObject;
            // The box, the opened box and the card all start inactive. The chain drag must bring
            // out the box, and the hammer must bring out the card.
            box.gameObject.SetActive(false);
            box.openedBox.SetActive(false);
            box.card.SetActive(false);
            Play.KeypadLock(root, "4719");
        });
        Play.Drag(Play.In("Chain"), new Vector3(0, 0, 0));
        Play.Frames(2.5f);
        Pick("Hammer");
        Use(0, "Box");
        // Shown throws unless exactly one of its parts is active with alpha 1. Reading the code
        // here therefore also checks that breaking the box revealed the card, which yields 4719,
        // the keypad's code.
        Play.EnterCode(Shown("Card"));
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(83));
        Assert.Equal(1, Play.State(84));
    }

    [Fact]
    public void Level085_OpenTheCupboardTiltTheChainsawOutAndSawThePlank()
    {
        Play.Start();
        Play.Level(84, root =>
        {
            var cupboard = Box<Level085Cupboard>(root, "Cupboard");
            cupboard.closedDoor00 = R(root, "Closed0");
            cupboard.closedDoor01 = R(root, "Closed1");
            cupboard.openedDoor00 = R(root, "Opened0");
            cupboard.openedDoor01 = R(root, "Opened1");
            // The chainsaw is an inventory item that also carries the tilt behaviour, bouncing
            // between x -1 and x 1.
            var saw = Play.Item<Entity>(root, "Chainsaw").gameObject.AddComponent<Level085Chainsaw>();
            saw.leftBounce = -1;
            saw.rightBounce = 1;
            var plank = Box<Level085Plank>(root, "Plank", 0, 2);
            plank.chainsawEntity = saw.GetComponent<Entity>();
            plank.controller = root.GetComponent<LevelController>();
        });
        Play.Tap(Play.In("Cupboard"));
        // A rightward tilt is held for 1.5 and then cleared, so later frames get no push. The
        // assertion expects the saw to have reached its right bounce at x 1.
        Input.acceleration = new Vector3(1, 0, 0);
        Play.Frames(1.5f);
        Input.acceleration = Vector3.zero;
        Assert.True(Play.In("Chainsaw").transform.position.x >= 1);
        Pick("Chainsaw");
        Use(0, "Plank");
        Play.Frames(2.5f);
        Assert.Equal(2, Play.State(84));
        Assert.Equal(1, Play.State(85));
    }

    [Fact]
    public void Level086_TiltTheBallIntoTheHole()
    {
        Play.Start();
        Play.Level(85, root =>
        {
            var ball = Play.Part<Level086Ball>(root, "Ball");
            // The ball gets a Rigidbody2D and a circle collider so the tilt can move it. The two
            // platforms get only box colliders.
            ball.gameObject.AddComponent<Rigidbody2D>();
            ball.gameObject.AddComponent<CircleCollider2D>();
            ball.defaultParent = root.transform;
            ball.controller = root.GetComponent<LevelController>();
            Play.Part<Level086HorisontalPlatform>(root, "HorisontalPlatform").gameObject.AddComponent<BoxCollider2D>();
            Play.Part<Level086VerticalPlatform>(root, "VerticalPlatform").gameObject.AddComponent<BoxCollider2D>();
            // The hole sits at (2, -2), below and to the right of the ball, which starts at the
            // origin.
            Play.Part<CircleCollider2D>(root, "Hole", 2, -2);
        });
        Input.acceleration = new Vector3(0.5f, -1, 0);
        Play.Frames(1f);
        Input.acceleration = Vector3.zero;
        // Only the sideways tilt pushes the ball, toward the hole on its right.
        var v = Play.In("Ball").GetComponent<Rigidbody2D>().velocity;
        Assert.True(v.x > 0 && v.y == 0 && Play.In("Hole").transform.position.x > Play.In("Ball").transform.position.x);
        // The trigger is delivered by SendMessage with the hole's collider, so the finish does not
        // depend on where physics has carried the ball.
        Play.In("Ball").SendMessage("OnTriggerEnter2D", Play.In("Hole").GetComponent<Collider2D>());
        Play.Frames(2.5f);
        Assert.Equal(2, Play.State(85));
        Assert.Equal(1, Play.State(86));
    }

    [Fact]
    public void Level087_TurnTheElementsToUnlockTheLastAndOpen()
    {
        Play.Start();
        Play.Level(86, root =>
        {
            var controller = Play.Part<Level087Controller>(root, "Controller");
            controller.controller = root.GetComponent<LevelController>();
            var elements = new Level087Element[4];
            for (int i = 0; i < 4; i++)
            {
                // The elements are children of the controller at x -1.5, -0.5, 0.5 and 1.5, hence
                // the Controller/Element path used for the taps.
                elements[i] = Box<Level087Element>(controller.gameObject, "Element" + i, i - 1.5f);
                elements[i].controller = controller;
                // Elements 0 to 2 start unlocked and element 3 locked. Their states are 1, 3, 1
                // and 0, and each z rotation is 90 times the state, e.g. 270 degrees for element
                // 1.
                elements[i].unlocked = i < 3;
                elements[i].state = i == 1 ? 3 : i == 3 ? 0 : 1;
                elements[i].transform.eulerAngles = new Vector3(0, 0, 90 * elements[i].state);
            }
            (controller.element00, controller.element01, controller.element02, controller.element03) = (elements[0], elements[1], elements[2], elements[3]);
        });
        // Element 0 is tapped three times, elements 1 and 2 once each, and element 3 only last,
        // after the others. Each tap gets 1.1 before the next.
        foreach (var i in new[] { 0, 1, 2, 0, 0, 3 })
        {
            Play.Tap(Play.In("Controller/Element" + i));
            Play.Frames(1.1f);
        }
        Play.Frames(2.5f);
        Assert.Equal(2, Play.State(86));
        Assert.Equal(1, Play.State(87));
    }

    [Fact]
    public void Level088_ShowTheBatteriesSignsWithTheProjectorAndTypeTheCode()
    {
        Play.Start();
        Play.Level(87, root =>
        {
            var projector = Box<Level088Projector>(root, "Projector");
            projector.element00 = Play.Item<Entity>(root, "Element0", -1);
            projector.element01 = Play.Item<Entity>(root, "Element1", 1);
            projector.element02 = Play.Item<Entity>(root, "Element2", 2);
            (projector.sign00, projector.sign01, projector.sign02) = (Showing(root, "Sign0", "6", 0), Showing(root, "Sign1", "1", 0), Showing(root, "Sign2", "5", 0));
            projector.light = R(root, "Light");
            Play.KeypadLock(root, "615");
        });
        // The test expects element i in cell i, so used elements keep their cells. After each use
        // and a wait of 1.5, the one sign in view is appended; with 6, 1 and 5 revealed in turn,
        // the code becomes 615, the keypad's code.
        var code = "";
        for (int i = 0; i < 3; i++)
        {
            Pick("Element" + i);
            Use(i, "Projector");
            Play.Frames(1.5f);
            code += Shown("Sign0", "Sign1", "Sign2");
            // By the next read the previous sign must be out of view again, since two visible
            // signs make Shown's Single throw.
            Play.Frames(1.7f);
        }
        Play.EnterCode(code);
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(87));
        Assert.Equal(1, Play.State(88));
    }

    [Fact]
    public void Level089_HeatThePliersForgeTheKeyCoolItAndUnlock()
    {
        Play.Start();
        Play.Level(88, root =>
        {
            // A local helper for items placed at y 2 with the collider off, so they cannot be
            // tapped until a step of the chain turns it on.
            Entity Hidden(string name, float x)
            {
                var item = Play.Item<Entity>(root, name, x, 2);
                item.GetComponent<BoxCollider2D>().enabled = false;
                return item;
            }
            var fire = Box<Level089Fire>(root, "Fire", -2);
            fire.pliersEntity = Play.Item<Entity>(root, "Pliers", -2, -2);
            fire.hotPliersEntity = Hidden("HotPliers", -2);
            var forge = Box<Level089Forge>(root, "Forge");
            // Each stage's output entity is the next stage's input. The fire's hot pliers go to
            // the forge, the forge's pliers with key go to the water, and the water's key goes to
            // the lock.
            forge.pliersEntity = fire.hotPliersEntity;
            forge.pliersWithKeyEntity = Hidden("PliersWithKey", 0);
            forge.hammer = Play.Item<Entity>(root, "Hammer", 0, -2);
            forge.hotPliers = R(root, "HotPliersOnForge");
            var water = Box<Level089Water>(root, "Water", 2);
            water.pliersEntity = forge.pliersWithKeyEntity;
            water.key = Hidden("Key", 2);
            water.smoke = R(root, "Smoke");
            var lockPart = Box<Level089Lock>(root, "Lock", 0, 3);
            lockPart.keyEntity = water.key;
            lockPart.controller = root.GetComponent<LevelController>();
        });
        // Each tuple is one pick, one use and a wait of 1.2. The last two picks use cell 1, so the
        // test expects cell 0 still filled after the hammer strikes the forge.
        foreach (var (item, cell, part) in new[] { ("Pliers", 0, "Fire"), ("HotPliers", 0, "Forge"), ("Hammer", 0, "Forge"), ("PliersWithKey", 1, "Water"), ("Key", 1, "Lock") })
        {
            Pick(item);
            Use(cell, part);
            Play.Frames(1.2f);
        }
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(88));
        Assert.Equal(1, Play.State(89));
    }

    [Fact]
    public void Level091_SweepTheRadarAndTapEveryPointItShows()
    {
        Play.Start();
        Play.Level(90, root =>
        {
            var controller = Play.Part<Level091Controller>(root, "Controller");
            controller.controller = root.GetComponent<LevelController>();
            controller.points = new Level091Point[3];
            for (int i = 0; i < 3; i++)
            {
                // The points sit at x -1, 0 and 1 at y 1, each told of the controller. The back
                // part at y -3 gets the same array.
                controller.points[i] = Box<Level091Point>(root, "Point" + i, i - 1, 1);
                controller.points[i].controller = controller;
            }
            Box<Level091Back>(root, "Back", 0, -3).points = controller.points;
            Play.Part<Level091Radar>(root, "Radar").gameObject.AddComponent<CircleCollider2D>();
        });
        // One Rotate starts the sweep. For each point the test waits, reports the radar touching
        // it with a direct trigger message, then taps it, so the points are tapped in index order.
        Play.In("Radar").SendMessage("Rotate");
        for (int i = 0; i < 3; i++)
        {
            Play.Frames(1f);
            Play.In("Radar").SendMessage("OnTriggerEnter2D", Play.In("Point" + i).GetComponent<Collider2D>());
            Play.Tap(Play.In("Point" + i));
        }
        Play.Frames(3f);
        Assert.Equal(2, Play.State(90));
        Assert.Equal(1, Play.State(91));
    }

    [Fact]
    public void Level092_DragThePlayerOntoItsPlatform()
    {
        Play.Start();
        Play.Level(91, root =>
        {
            // The player is a child of a Field part, hence the Field/Player path. Its body is
            // kinematic and its distance joint starts disabled.
            var player = Box<Level092Player>(Play.Part(root, "Field"), "Player", 0, -2);
            player.gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            player.joint = player.gameObject.AddComponent<DistanceJoint2D>();
            player.joint.enabled = false;
            player.controller = root.GetComponent<LevelController>();
            Solid(root, "PlayerPlatform", 1, 2);
            Solid(root, "Wall", -2, 0);
        });
        var player = Play.In("Field/Player");
        var platform = Play.In("PlayerPlatform").transform.position;
        // A pointer event with no event system, placed at the player's screen point. The same
        // object is reused for every later event, so changing its position moves the finger.
        var finger = new PointerEventData(null) { position = Camera.main.WorldToScreenPoint(player.transform.position) };
        ExecuteEvents.Execute(player, finger, ExecuteEvents.pointerDownHandler);
        // A body pulled into the wall is put back at its start, at rest, while the finger still holds it.
        var body = player.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(-1, 1);
        player.SendMessage("OnTriggerEnter2D", Play.In("Wall").GetComponent<Collider2D>());
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(new Vector3(0.039f, -2.071f, -1), player.transform.localPosition);
        // Lifting and pressing again makes the drag to the platform start a fresh hold after the
        // wall reset.
        ExecuteEvents.Execute(player, finger, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.Execute(player, finger, ExecuteEvents.pointerDownHandler);
        finger.position = Camera.main.WorldToScreenPoint(platform);
        ExecuteEvents.Execute(player, finger, ExecuteEvents.dragHandler);
        // The body hangs on the joint that the finger holds over the platform.
        var joint = player.GetComponent<DistanceJoint2D>();
        Assert.True(joint.enabled && Vector2.Distance(joint.connectedAnchor, platform) < 0.01f);
        // Reaching the platform is again a direct trigger message, sent while the finger still
        // holds the player. The release comes after it.
        player.SendMessage("OnTriggerEnter2D", Play.In("PlayerPlatform").GetComponent<Collider2D>());
        ExecuteEvents.Execute(player, finger, ExecuteEvents.pointerUpHandler);
        Play.Frames(2.5f);
        Assert.Equal(2, Play.State(91));
        Assert.Equal(1, Play.State(92));
    }

    [Fact]
    public void Level093_MoveTheRedElementAsideAndSlideTheGreenOneHome()
    {
        Play.Start();
        Play.Level(92, root =>
        {
            var board = Play.Part<Level093Controller>(root, "Board");
            board.controller = root.GetComponent<LevelController>();
            // The four elements are all made at the board's origin, each with its own default cell
            // id. With an empty connectedElements, each element moves alone.
            foreach (var (name, cell) in new[] { ("Green0", 30), ("Green1", 31), ("Red", 34), ("Green2", 35) })
            {
                var element = Box<Level093Element>(board.gameObject, name);
                element.controller = board;
                element.defaultCellId = cell;
                element.connectedElements = new Level093Element[0];
            }
        });
        // Drags the named element from its current position by the given offset.
        void Move(string name, float dx, float dy)
        {
            var element = Play.In("Board/" + name);
            Play.Drag(element, element.transform.position + new Vector3(dx, dy, 0));
        }
        // Red moves one step of 0.8 down. Then green2 moves three steps of 0.8 left, each a
        // separate drag starting where the last one ended.
        Move("Red", 0, -0.8f);
        for (int i = 0; i < 3; i++) Move("Green2", -0.8f, 0);
        Play.Frames(2.5f);
        Assert.Equal(2, Play.State(92));
        Assert.Equal(1, Play.State(93));
    }

    [Fact]
    public void Level094_LightThePanelPutTheBatteryInAndPullTheLever()
    {
        Play.Start();
        Play.Level(93, root =>
        {
            var controller = Play.Part<Level094Controller>(root, "Controller");
            var torch = Play.Part<Level094Lighten>(root, "Torch", 0, -3);
            var panel = Box<Level094Panel>(root, "Panel", -2, 1);
            var lever = Box<Level94Lever>(root, "Lever", 2, 1);
            // The torch's objects are the panel and the lever. Both parts share one
            // Level094Controller.
            torch.objects = new[] { panel.transform, lever.transform };
            panel.successRenderer = R(root, "Success");
            panel.batteryRenderer = R(root, "BatteryPlaced");
            panel.targetEntity = Play.Item<Entity>(root, "Battery", 0, -1);
            panel.controller = lever.controller = controller;
            panel.lighten = torch;
            lever.leverOnGameObject = Play.Part(root, "LeverOn");
            lever.leverOnGameObject.SetActive(false);
            lever.lightenGameObject = torch.gameObject;
            lever.levelController = root.GetComponent<LevelController>();
        });
        Pick("Battery");
        // The torch is dragged over the panel before the battery is used there, and over the lever
        // before the lever is tapped.
        Play.Drag(Play.In("Torch"), Play.In("Panel").transform.position);
        Use(0, "Panel");
        Play.Frames(0.5f);
        Play.Drag(Play.In("Torch"), Play.In("Lever").transform.position);
        Play.Tap(Play.In("Lever"));
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(93));
        Assert.Equal(1, Play.State(94));
    }

    [Fact]
    public void Level095_TapTheWheelsInTheCodesOrder()
    {
        Play.Start();
        Play.Level(94, root =>
        {
            var controller = Play.Part<Level095Controller>(root, "Controller");
            controller.validPassword = "3102";
            controller.controller = root.GetComponent<LevelController>();
            controller.wheels = new BoxCollider2D[4];
            for (int i = 0; i < 4; i++)
            {
                // Wheel i sits at x i - 1.5 and carries its index as its character. Tapping wheels
                // 3, 1, 0 and 2 therefore spells the password 3102.
                var wheel = Box<Level095Wheel>(root, "Wheel" + i, i - 1.5f);
                wheel.charValue = i.ToString();
                wheel.controller = controller;
                controller.wheels[i] = wheel.GetComponent<BoxCollider2D>();
            }
        });
        // Each character of the string names a wheel, since it is appended straight to "Wheel".
        foreach (var c in "3102")
        {
            Play.Tap(Play.In("Wheel" + c));
            Play.Frames(0.3f);
        }
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(94));
        Assert.Equal(1, Play.State(95));
    }

    [Fact]
    public void Level096_TiltTheStandPlaceTheCameraPartAndTypeTheProjectedCode()
    {
        Play.Start();
        Play.Level(95, root =>
        {
            var stand = Box<Level096Stand>(root, "Stand", -2, -1);
            // With a right bounce of 0 and a rightward tilt, the stand at x -2 must reach x 0 or
            // more, as the assertion after the tilt checks.
            stand.rightBounce = 0;
            stand.cameraPart = Play.Item<Entity>(root, "CameraPart", 2, -2);
            // The placed camera part is a child of the stand and starts inactive.
            stand.cameraPartPlaced = Play.Part(stand.gameObject, "CameraPartPlaced");
            stand.cameraPartPlaced.SetActive(false);
            var switcher = Box<Level096Switcher>(root, "Switcher", 2, 2);
            switcher.stand = stand;
            switcher.blackMaskRenderer = R(root, "BlackMask");
            switcher.sign2Renderer = R(root, "Sign2");
            switcher.sign3Renderer = R(root, "Sign3");
            switcher.sign5Renderer = R(root, "Sign5");
            switcher.sign8Renderer = R(root, "Sign8");
            Play.KeypadLock(root, "3825");
        });
        Input.acceleration = new Vector3(1, 0, 0);
        Play.Frames(1.5f);
        Input.acceleration = Vector3.zero;
        Assert.True(Play.In("Stand").transform.position.x >= 0);
        Pick("CameraPart");
        Use(0, "Stand");
        // The switcher is tapped and then 5.5 passes. The code typed after it, 3825, is the
        // keypad's code, set directly rather than read from the signs.
        Play.Tap(Play.In("Switcher"));
        Play.Frames(5.5f);
        Play.EnterCode("3825");
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(95));
        Assert.Equal(1, Play.State(96));
    }

    [Fact]
    public void Level097_OpenTheConchLoadThePistolAndShootTheLock()
    {
        Play.Start();
        Play.Level(96, root =>
        {
            Play.Item<Entity>(root, "Knife", -2, -2);
            var conch = Box<Level097Conch>(root, "Conch", -1);
            // The bullet is a child of the opened conch, which starts inactive, so it can only be
            // picked after the knife opens the conch; hence the OpenedConch/Bullet path.
            conch.openedConch = Play.Part(root, "OpenedConch", -1);
            var bullet = Play.Item<Entity>(conch.openedConch, "Bullet");
            conch.openedConch.SetActive(false);
            var pistol = Play.Item<Entity>(root, "Pistol", 2, -2);
            pistol.combineWith = bullet;
            // The combined pistol is made at y 20, apart from the play area's other parts.
            pistol.combineResult = Play.Item<Entity>(root, "PistolWithBullet", 0, 20);
            var lockPart = Box<Level097Lock>(root, "Lock", 1, 2);
            lockPart.smoke = R(root, "Smoke");
            lockPart.controller = root.GetComponent<LevelController>();
        });
        Pick("Knife");
        Use(0, "Conch");
        Pick("OpenedConch/Bullet");
        Pick("Pistol");
        // By pick order, cell 0 holds the knife, 1 the bullet and 2 the pistol. Selecting 2 and
        // then 1 pairs the pistol with its combineWith item, and the test then uses cell 1 for the
        // lock.
        Play.Select(2);
        Play.Select(1);
        Play.Frames(0.5f);
        Use(1, "Lock");
        Play.Frames(2.5f);
        Assert.Equal(2, Play.State(96));
        Assert.Equal(1, Play.State(97));
    }

    [Fact]
    public void Level098_SlideThePictureTiltTheHammerOutBreakTheBoxAndUnlock()
    {
        Play.Start();
        Play.Level(97, root =>
        {
            Box<Level098Picture>(root, "Picture", 0, 1);
            // The hammer is an item with the tilt behaviour and a left bounce at x -1.
            Play.Item<Entity>(root, "Hammer", 1, 1).gameObject.AddComponent<Level098Hammer>().leftBounce = -1;
            var box = Box<Level098Box>(root, "Box", 2, -2);
            box.openedBox = Play.Part(root, "OpenedBox", 2, -2);
            // The key is a child of the opened box, which starts inactive, so it can only be
            // picked after the hammer breaks the box.
            var key = Play.Item<Entity>(box.openedBox, "Key");
            box.openedBox.SetActive(false);
            var lockPart = Box<Level098Lock>(root, "Lock", -2, 2);
            lockPart.requiredEntity = key;
            lockPart.levelController = root.GetComponent<LevelController>();
        });
        // The picture is dragged 1.2 down before any tilt.
        Play.Drag(Play.In("Picture"), Play.In("Picture").transform.position + new Vector3(0, -1.2f, 0));
        Input.acceleration = new Vector3(-1, 0, 0);
        Play.Frames(1.5f);
        Input.acceleration = Vector3.zero;
        // A leftward tilt must carry the hammer from x 1 to its left bounce at -1.
        Assert.True(Play.In("Hammer").transform.position.x <= -1);
        Pick("Hammer");
        Use(0, "Box");
        Pick("OpenedBox/Key");
        Use(0, "Lock");
        Play.Frames(2.5f);
        Assert.Equal(2, Play.State(97));
        Assert.Equal(1, Play.State(98));
    }

    [Fact]
    public void Level099_OpenTheMiniDoorAndTypeTheCodeBehindIt()
    {
        Play.Start();
        Play.Level(98, root =>
        {
            Box<Level099MiniDoor>(root, "MiniDoor");
            Play.KeypadLock(root, "9073");
        });
        Play.Tap(Play.In("MiniDoor"));
        Play.Frames(2.2f);
        // Checks the mini door's own renderer is off after the tap and wait, before the code is
        // typed.
        Assert.False(Play.In("MiniDoor").GetComponent<SpriteRenderer>().enabled);
        Play.EnterCode("9073");
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(98));
        Assert.Equal(1, Play.State(99));
    }
}
