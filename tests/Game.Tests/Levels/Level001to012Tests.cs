/*
 * Plays each of the first twelve levels to the end. A test builds the level with Play.Level, whose
 * callback adds the parts, gives each level script the fields it reads and places items at a given
 * x and y; then it solves the level the way a player would. Solving goes through taps, drags,
 * inventory use, the accelerometer value in Input and animation events that Event sends by hand,
 * with time passing through Play.Frames. Every test ends the same way: State 2 for the played
 * level's id and State 1 for the next, the id being one less than the number in the test's name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class Level001to012Tests
{
    [Fact]
    public void Level001_TheSceneButtonOpensTheDoors()
    {
        Play.Start();
        var level = Play.Level(0, root =>
        {
            var button = Play.Part<Level001Button>(root, "Button");
            button.light = Play.Part(root, "Light");
            button.levelController = root.GetComponent<LevelController>();
        });
        // OpenDoors is sent to the button directly instead of going through a tap.
        level.transform.Find("Button").SendMessage("OpenDoors");
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(0));
        Assert.Equal(1, Play.State(1));
    }

    // Takes an item of the level, selects its cell and taps the target with it.
    static void Use(string item, string target)
    {
        var go = Play.In(item);
        Play.Frames(0.1f);
        Play.Tap(go);
        Play.Frames(1);
        // After Play.Frames(1) the item hangs under its cell, so tapping its parent selects that
        // cell before the target is tapped.
        Play.Tap(go.transform.parent.gameObject);
        Play.Tap(Play.In(target));
    }

    // An animation event after the animator's trigger, as the engine would call it.
    static void Event(Animator animator, string trigger, string method)
    {
        // Asserting the trigger first makes the test fail when the script never fired it, instead
        // of sending the event regardless.
        Assert.True(animator.GetTrigger(trigger));
        animator.SendMessage(method);
    }

    static T With<T>(GameObject go) where T : Component => go.AddComponent<T>();

    [Fact]
    public void Level002_DragTheCarpetAsideAndUnlockWithTheKey()
    {
        Play.Start();
        var level = Play.Level(1, root =>
        {
            // The root carries the animator and RoomController that the final RemoveLock event
            // runs on.
            With<Animator>(root);
            With<RoomController>(root).levelController = root.GetComponent<LevelController>();
            var carpet = Play.Part<Level002Carpet>(root, "Carpet", 0, -2);
            // The carpet may move between x -1 and 3, and the drag to x 2 stays inside that range.
            // The key starts at the carpet's own spot, (0, -2).
            carpet.leftBounce = -1;
            carpet.rightBounce = 3;
            var lk = Play.Part<Level002Lock>(root, "Lock", 0, 1);
            lk.requiredEntity = Play.Item<Entity>(root, "Key", 0, -2);
            lk.levelController = root.GetComponent<LevelController>();
        });
        Play.Drag(Play.In("Carpet"), new Vector3(2, -2, 0));
        Use("Key", "Lock");
        Event(level.GetComponent<Animator>(), "RemoveLock", "SetDoorsOpened");
        Assert.Equal(2, Play.State(1));
        Assert.Equal(1, Play.State(2));
    }

    [Fact]
    public void Level003_GoToThePastAndOpenBothDoorsWithItsTools()
    {
        Play.Start();
        Play.Level(2, root =>
        {
            var room = Play.Part<Level003>(root, "Room");
            var animator = With<Animator>(room.gameObject);
            // The chained assignment gives the Level003 room and the IndustrialController the same
            // LevelController.
            room.controller = With<IndustrialController>(room.gameObject).controller = root.GetComponent<LevelController>();
            var clock = Play.Part<IndustrialClock>(root, "Clock");
            clock.industrialAnimator = animator;
            // DoorLeft and DoorRight already exist under the level root. Each gets a collider, so
            // a tap can hit it, plus a Level003Door sharing the room's animator and its own tool.
            foreach (var (door, item) in new[] { ("DoorLeft", "Wrench"), ("DoorRight", "Crowbar") })
            {
                var d = root.transform.Find(door).gameObject;
                With<BoxCollider2D>(d);
                var script = With<Level003Door>(d);
                script.animator = animator;
                script.requiredEntity = Play.Item<Entity>(root, item);
            }
            room.leftDoor = root.transform.Find("DoorLeft");
            room.rightDoor = root.transform.Find("DoorRight");
        });
        // The tools are used only after the GoPast trigger's Unlock event has been sent.
        Play.Tap(Play.In("Clock"));
        var animator = Play.In("Room").GetComponent<Animator>();
        Event(animator, "GoPast", "Unlock");
        Use("Wrench", "DoorLeft");
        Event(animator, "OpenLeftDoor", "UpdateLeftDoor");
        Use("Crowbar", "DoorRight");
        Event(animator, "OpenRightDoor", "UpdateRightDoor");
        Assert.Equal(2, Play.State(2));
        Assert.Equal(1, Play.State(3));
    }

    [Fact]
    public void Level004_OpenTheBoxAndHoldTheHandleDownToZero()
    {
        Play.Start();
        Play.Level(3, root =>
        {
            var box = Play.Part<Level004Box>(root, "Box");
            With<SpriteRenderer>(box.gameObject);
            box.controller = root.GetComponent<LevelController>();
            // The handle starts hidden, and ten Level004Number parts, each with a SpriteRenderer,
            // fill the box's numbers array.
            box.handler = Play.Part(root, "Handle", 0, 1);
            box.handler.SetActive(false);
            box.numbers = new Level004Number[10];
            for (int i = 0; i < 10; i++)
                With<SpriteRenderer>((box.numbers[i] = Play.Part<Level004Number>(root, "Number" + i)).gameObject);
        });
        var box = Play.In("Box");
        // After the tap, a pointer-down event is sent to the box through ExecuteEvents with no
        // release following, and the states are read after Play.Frames(4).
        Play.Tap(box);
        ExecuteEvents.Execute(box, new PointerEventData(null), ExecuteEvents.pointerDownHandler);
        Play.Frames(4);
        Assert.Equal(2, Play.State(3));
        Assert.Equal(1, Play.State(4));
    }

    [Fact]
    public void Level005_CleanTheLockWithTheSpraySpongeFromUnderwater()
    {
        Play.Start();
        Play.Level(4, root =>
        {
            var level = root.GetComponent<LevelController>();
            var view = Play.Part(root, "View");
            // The hole is flagged underwater, and the surface sits at y -6 in the same view. Both
            // have the view as objectToMove and the level as controller.
            var down = Play.Part<SubmarineHole>(view, "Hole");
            down.underwater = true;
            var up = Play.Part<SubmarineHole>(view, "Surface", 0, -6);
            down.controller = up.controller = level;
            down.objectToMove = up.objectToMove = view;
            var cover = Play.Part<SubmarineCover>(view, "Cover", 0, 2);
            cover.leftBounce = -1;
            cover.rightBounce = 3;
            // The spray combines with the sponge, which lies at y -6, into WetSponge, placed under
            // the root at y 9 rather than in the view; the lock's targetEntity is that result.
            var spray = Play.Item<Entity>(view, "Spray", 0, 2);
            spray.combineWith = Play.Item<Entity>(view, "Sponge", 2, -6);
            spray.combineResult = Play.Item<Entity>(root, "WetSponge", 0, 9);
            var lk = Play.Part<Level005Lock>(view, "Lock", 1, 0);
            With<BoxCollider2D>(lk.gameObject);
            With<Animator>(lk.gameObject);
            lk.targetEntity = spray.combineResult;
            lk.controller = level;
        });
        // Paths such as "View/Cover" reach parts under the view. The cover is dragged to x 2,
        // inside its -1 to 3 range, before the spray is taken.
        Play.Drag(Play.In("View/Cover"), new Vector3(2, 2, 0));
        Play.Tap(Play.In("View/Spray"));
        Play.Tap(Play.In("View/Hole"));
        Play.Frames(1.2f);
        Play.Tap(Play.In("View/Sponge"));
        Play.Tap(Play.In("View/Surface"));
        Play.Frames(1.2f);
        // The first two selections pick the spray's cell and then the sponge's, the pairing that
        // combines items in the inventory flow test. The last Select(0) leaves Cell0 selected when
        // the lock is tapped.
        Play.Select(0);
        Play.Select(1);
        Play.Select(0);
        var lockGo = Play.In("View/Lock");
        Play.Tap(lockGo);
        Event(lockGo.GetComponent<Animator>(), "Open", "OpenDoors");
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(4));
        Assert.Equal(1, Play.State(5));
    }

    [Fact]
    public void Level006_TiltTheCanonLeftThenLoadAndLightIt()
    {
        Play.Start();
        Play.Level(5, root =>
        {
            var canon = Play.Part<Level006Canon>(root, "Canon", 2, 0);
            With<Animator>(canon.gameObject);
            canon.leftBounce = -1;
            canon.rightBounce = 2;
            canon.canonRight = Play.Part(canon.gameObject, "Right");
            canon.canonCenter = Play.Part(canon.gameObject, "Center");
            canon.doorLeft = With<SpriteRenderer>(root.transform.Find("DoorLeft").gameObject).gameObject;
            canon.doorRight = With<SpriteRenderer>(root.transform.Find("DoorRight").gameObject).gameObject;
            canon.explosion = With<Animator>(Play.Part(root, "Explosion")).gameObject;
            canon.explosion.SetActive(false);
            canon.canonBall = Play.Item<Entity>(root, "Ball", -2, -2);
            canon.matches = Play.Item<Entity>(root, "Matches", 2, -2);
            canon.controller = root.GetComponent<LevelController>();
        });
        // An x acceleration of -1, held for Play.Frames(1.5f), tilts toward the canon's left bound
        // of -1; the reading is then set back to zero before the ball and matches are used.
        Input.acceleration = new Vector3(-1, 0, 0);
        Play.Frames(1.5f);
        Input.acceleration = Vector3.zero;
        Use("Ball", "Canon");
        Use("Matches", "Canon");
        var animator = Play.In("Canon").GetComponent<Animator>();
        Event(animator, "Fire", "Fire");
        // OpenRoom is a second event on the canon's animator, sent without a trigger check.
        animator.SendMessage("OpenRoom");
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(5));
        Assert.Equal(1, Play.State(6));
    }

    [Fact]
    public void Level007_GoDownTheHoleBreakTheBarrelAndPlaceItsLever()
    {
        Play.Start();
        var level = Play.Level(6, root =>
        {
            With<Animator>(root);
            var roomController = With<RoomController>(root);
            roomController.levelController = root.GetComponent<LevelController>();
            var view = Play.Part(root, "View");
            var hole = Play.Part<MagicHole>(view, "Hole");
            hole.openedDoor = Play.Part(view, "OpenedHole");
            // The ladder at y -6 is a MagicHole flagged undergroundHole. Both holes have the view
            // as their room.
            var back = Play.Part<MagicHole>(view, "Ladder", 0, -6);
            back.undergroundHole = true;
            hole.room = back.room = view;
            var barrel = Play.Part<Level007Barrel>(view, "Barrel", 2, -6);
            With<SpriteRenderer>(barrel.gameObject);
            With<Animator>(barrel.gameObject);
            barrel.requiredEntity = Play.Item<Entity>(view, "Hammer", -2, -6);
            // The lever begins inactive inside the barrel's setup, and the holder requires the
            // lever's Entity.
            barrel.lever = Play.Item<Entity>(view, "Lever", 2, -6).gameObject;
            barrel.lever.SetActive(false);
            var holder = Play.Part<Level007LeverHolder>(view, "Holder", 1, 1);
            With<BoxCollider2D>(holder.gameObject);
            With<Animator>(holder.gameObject);
            holder.requiredEntity = barrel.lever.GetComponent<Entity>();
            holder.roomController = roomController;
        });
        // Two taps on the hole with waits, as in the flow tests' hint check, come before the
        // hammer is used on the barrel.
        Play.Tap(Play.In("View/Hole"));
        Play.Frames(0.6f);
        Play.Tap(Play.In("View/Hole"));
        Play.Frames(1.2f);
        Use("View/Hammer", "View/Barrel");
        Event(Play.In("View/Barrel").GetComponent<Animator>(), "Break", "ChangeView");
        Play.Tap(Play.In("View/Ladder"));
        Play.Frames(1.2f);
        Use("View/Lever", "View/Holder");
        var holder = Play.In("View/Holder").GetComponent<Animator>();
        // The holder's animator takes PlaceLever after the lever is used, then, after a tap on the
        // holder, Activate leading to OpenDoors. The root's own OpenDoors trigger ends with
        // SetDoorsOpened.
        Event(holder, "PlaceLever", "PlaceLever");
        Play.Tap(holder.gameObject);
        Event(holder, "Activate", "OpenDoors");
        Event(level.GetComponent<Animator>(), "OpenDoors", "SetDoorsOpened");
        Assert.Equal(2, Play.State(6));
        Assert.Equal(1, Play.State(7));
    }

    [Fact]
    public void Level008_MakeItDeepNightAndTypeTheCodeOnTheKeypad()
    {
        Play.Start();
        Play.Level(7, root =>
        {
            // Level008Controller and LevelKeyboardController sit on the root and point at each
            // other. For the right code the keyboard calls OnKeyboardValidPasswordEntered, named
            // in onValidPasswordEntered, on the night controller.
            var night = With<Level008Controller>(root);
            var keys = With<LevelKeyboardController>(root);
            keys.validPassword = "4712";
            keys.onValidPasswordEntered = "OnKeyboardValidPasswordEntered";
            keys.onValidPasswordEnteredComponent = night;
            night.controller = keys;
            var clock = Play.Part<Level008Clock>(root, "Clock");
            // The clock's animator is added to the root, not to the clock.
            clock.animator = With<Animator>(root);
            clock.controller = night;
            var switcher = Play.Part<Level008Switcher>(root, "Switcher");
            switcher.controller = night;
            switcher.night = Play.Part(root, "Night");
            switcher.deepNight = Play.Part(root, "DeepNight");
            // DeepNight starts inactive. The clock, switcher and keyboard are tapped in that
            // order, then 4712 is typed key by key.
            switcher.deepNight.SetActive(false);
            Play.Part<Level008Keyboard>(root, "Keyboard").controller = keys;
        });
        Play.Tap(Play.In("Clock"));
        Play.Tap(Play.In("Switcher"));
        Play.Tap(Play.In("Keyboard"));
        foreach (var c in "4712") Play.Tap("Key" + c);
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(7));
        Assert.Equal(1, Play.State(8));
    }

    [Fact]
    public void Level009_LiftThePlankOffAndLetItDrop()
    {
        Play.Start();
        Play.Level(8, root =>
        {
            var plank = Play.Part<Level009Plank>(root, "Plank", 0, 1);
            With<BoxCollider2D>(plank.gameObject);
            // The plank moves within x -2 to 2 and up to y 4. The drag to y 3.5 stays under that
            // top, and the check comes after Play.Frames(2) with no further input.
            plank.leftBounce = -2;
            plank.rightBounce = 2;
            plank.topBounce = 4;
            plank.controller = root.GetComponent<LevelController>();
        });
        Play.Drag(Play.In("Plank"), new Vector3(0, 3.5f, 0));
        Play.Frames(2);
        Assert.Equal(2, Play.State(8));
        Assert.Equal(1, Play.State(9));
    }

    [Fact]
    public void Level010_TurnGravityOverToPressTheCeilingAndFloorButtons()
    {
        Play.Start();
        Play.Level(9, root =>
        {
            var gravity = Play.Part<Level010Controller>(root, "Switch");
            gravity.labelRenderer = With<SpriteRenderer>(Play.Part(root, "Label"));
            gravity.leverOn = Play.Part(root, "LeverOn");
            gravity.leverOff = Play.Part(root, "LeverOff");
            var box = Play.Part<Level010Box>(root, "Box", -2, -2);
            With<BoxCollider2D>(box.gameObject);
            gravity.boxRigidbody = With<Rigidbody2D>(box.gameObject);
            gravity.boxAnimator = With<Animator>(box.gameObject);
            gravity.boxController = box;
            box.leftBounce = -2;
            box.rightBounce = 2;
            gravity.controller = root.GetComponent<LevelController>();
            // Makes a button at x 2 and the given y, with a SpriteRenderer and the gravity
            // controller; the ceiling button sits at y 2 and the floor one at y -2.
            Level010Button Button(string name, float y)
            {
                var b = Play.Part<Level010Button>(root, name, 2, y);
                With<SpriteRenderer>(b.gameObject);
                b.controller = gravity;
                return b;
            }
            gravity.buttons = new[] { Button("Ceiling", 2), Button("Floor", -2) };
        });
        var box = Play.In("Box");
        Play.Tap(Play.In("Switch"));
        // The drag to (2, 2) ends under the ceiling button, at its x.
        Play.Drag(box, new Vector3(2, 2, 0));
        // Gravity turned over, the box rises from under the ceiling button, then falls on the floor one.
        Assert.Equal(-1f, box.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(Play.In("Ceiling").transform.position.x, box.transform.position.x, 3);
        // OnTriggerEnter2D is sent by hand for each button, as no physics is simulated. The switch
        // is tapped back in between, restoring a gravityScale of 1.
        Play.In("Ceiling").SendMessage("OnTriggerEnter2D", box.GetComponent<Collider2D>());
        Play.Tap(Play.In("Switch"));
        Assert.Equal(1f, box.GetComponent<Rigidbody2D>().gravityScale);
        Play.In("Floor").SendMessage("OnTriggerEnter2D", box.GetComponent<Collider2D>());
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(9));
        Assert.Equal(1, Play.State(10));
    }

    [Fact]
    public void Level011_WearTheMaskAndCleanThePuddle()
    {
        Play.Start();
        Play.Level(10, root =>
        {
            var mask = Play.Part<Level011Mask>(root, "Mask");
            With<BoxCollider2D>(mask.gameObject);
            mask.maskAnimator = With<Animator>(mask.gameObject);
            mask.partsAnimator = With<Animator>(Play.Part(root, "Parts"));
            // The puddle, also held by the mask as puddleController, has its own animator, needs
            // the bucket and completes the level through the LevelController.
            var puddle = mask.puddleController = Play.Part<Level011Puddle>(root, "Puddle", 0, -2);
            puddle.puddleAnimator = With<Animator>(puddle.gameObject);
            puddle.requiredEntity = Play.Item<Entity>(root, "Bucket", 2, -2);
            puddle.levelController = root.GetComponent<LevelController>();
        });
        // The mask is tapped before the bucket is used on the puddle, and Clean then leads to
        // OpenDoors.
        Play.Tap(Play.In("Mask"));
        Use("Bucket", "Puddle");
        Event(Play.In("Puddle").GetComponent<Animator>(), "Clean", "OpenDoors");
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(10));
        Assert.Equal(1, Play.State(11));
    }

    [Fact]
    public void Level012_DropTheJugMopUpAndUnlockWithItsKey()
    {
        Play.Start();
        Play.Level(11, root =>
        {
            var level = root.GetComponent<LevelController>();
            var jug = Play.Part<Level012Jugful>(root, "Jug");
            With<BoxCollider2D>(jug.gameObject);
            // The jug moves between y -1 and 5. It is dragged to y 4.5 and then left for
            // Play.Frames(1), while the broken jug and the key start inactive at y -0.3.
            jug.downBounce = -1;
            jug.topBounce = 5;
            jug.controller = level;
            jug.shadowTransform = Play.Part(root, "Shadow").transform;
            var broken = Play.Part<Level12BrokenJugful>(root, "Broken", 0, -0.3f);
            broken.jugfulAnimator = With<Animator>(broken.gameObject);
            broken.mopAnimator = With<Animator>(Play.Part(root, "Mopping"));
            broken.requiredEntity = Play.Item<Entity>(root, "Mop", 2, -2);
            broken.levelController = level;
            jug.brokenJugful = broken.gameObject;
            jug.key = Play.Item<Entity>(root, "Key", 0, -0.3f).gameObject;
            jug.brokenJugful.SetActive(false);
            jug.key.SetActive(false);
            // Door and KeyInLock share the spot (1, 0). The door's keyAnimator is KeyInLock's
            // animator, whose Unlock trigger is followed by OnDoorUnlocked.
            var door = Play.Part<Level012Door>(root, "Door", 1, 0);
            door.requiredEntity = jug.key.GetComponent<Entity>();
            var keyInLock = Play.Part<Level012Key>(root, "KeyInLock", 1, 0);
            keyInLock.controller = level;
            door.keyAnimator = With<Animator>(keyInLock.gameObject);
        });
        Play.Drag(Play.In("Jug"), new Vector3(0, 4.5f, 0));
        Play.Frames(1);
        // The mop goes on the broken jug before the key is used on the door.
        Use("Mop", "Broken");
        Use("Key", "Door");
        Event(Play.In("KeyInLock").GetComponent<Animator>(), "Unlock", "OnDoorUnlocked");
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(11));
        Assert.Equal(1, Play.State(12));
    }
}
