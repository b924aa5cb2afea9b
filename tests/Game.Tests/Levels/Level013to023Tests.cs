/*
 * Plays levels 13 through 23 from start to finish. In each test, Play.Level builds the scene and
 * its callback wires the level's components together by hand. The test then plays the solution
 * with taps, drags, inventory selections and timed waits, and checks that the level counts as
 * done. Item use always follows one order: tap the item, select the inventory cell that now holds
 * it, then tap the target. Animation events never fire in these scenes, so after asserting that a
 * trigger was set, the tests call the handlers those events would have called. Play.Level receives
 * one less than the level number in the test's name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class Level013to023Tests
{
    /// <summary>
    /// Shared final check. It first lets Play.Frames(2) of play pass, so that whatever the last tap
    /// started can finish. It then requires state 2 for this level id and state 1 for the next id.
    /// </summary>
    static void Done(int id)
    {
        Play.Frames(2);
        Assert.Equal(2, Play.State(id));
        Assert.Equal(1, Play.State(id + 1));
    }

    // A keypad object as the levels' prefabs have it: a tap shows the shared keypad, the code opens the room.
    static void Keypad(GameObject root, string code)
    {
        // The keyboard and the Level013Keyboard sit on the same part named Keypad. The Type helper
        // below taps that part to bring the keypad up.
        var safe = Play.Part(root, "Keypad");
        var keys = safe.AddComponent<LevelKeyboardController>();
        var pad = safe.AddComponent<Level013Keyboard>();
        // The keyboard is given the code. It is also given the name of the method to call on
        // Level013Keyboard when that code is entered. Level013Keyboard gets the level's
        // LevelController, so a correct code reaches the level through it.
        keys.validPassword = code;
        keys.onValidPasswordEntered = "OnKeyboardValidPasswordEntered";
        keys.onValidPasswordEnteredComponent = pad;
        pad.levelController = root.GetComponent<LevelController>();
    }

    /// <summary>
    /// Taps the Keypad part first, then one key object per character, named Key plus that
    /// character. For "4711" this taps Key4, Key7, Key1 and Key1, in that order.
    /// </summary>
    static void Type(string code)
    {
        Play.Tap(Play.In("Keypad"));
        foreach (var c in code) Play.Tap("Key" + c);
    }

    // Picks the item up, selects its cell and taps the target with it.
    static void Use(string item, string target)
    {
        // Goes through Pick, so the item ends up selected before the target tap. Several steps
        // later in these tests rely on that selection.
        Pick(item);
        Play.Tap(Play.In(target));
    }

    /// <summary>
    /// Two taps. The first tap on the level object moves the item into the inventory. The second
    /// tap goes to the cell that holds it.
    /// </summary>
    static void Pick(string item)
    {
        var entity = Play.In(item).GetComponent<Entity>();
        Play.Tap(entity.gameObject);
        // The cell is found by the entity it holds, not by index. The first tap must therefore
        // already have put the entity into one of the inventory's cells.
        Play.Tap(GameManager.Instance.GetInventoryController().cells.Find(c => c.GetEntity() == entity).gameObject);
    }

    /// <summary>
    /// Looks up the Animator on the object at the given path. The tests use it to check which
    /// trigger a step has set.
    /// </summary>
    static Animator Anim(string path) => Play.In(path).GetComponent<Animator>();

    [Fact]
    public void Level013_TypeThePasswordOnTheKeypad()
    {
        Play.Start();
        // The only part this level builds is the keypad, and the code given here is the one Type
        // enters below.
        Play.Level(12, root => Keypad(root, "4711"));
        Type("4711");
        Done(12);
    }

    [Fact]
    public void Level014_FeedACheeseSliceToTheParrotAndTypeWhatItSays()
    {
        Play.Start();
        Play.Level(13, root =>
        {
            var cheese = Play.Part<Level014Cheese>(root, "Cheese");
            // Play.Item places a pickable entity at the given x and y. The cheese accepts the
            // knife.
            cheese.requiredEntity = Play.Item<Entity>(root, "Knife", 1, 1);
            cheese.cheeseAnimator = cheese.gameObject.AddComponent<Animator>();
            var parrot = Play.Part<Level014Parrot>(root, "Parrot");
            parrot.gameObject.AddComponent<Animator>();
            // The parrot accepts the slice. The slice starts inactive, because the test itself
            // shows it only after the Crop trigger has been checked.
            parrot.requiredEntity = Play.Item<Entity>(root, "Slice", -1, 0);
            parrot.requiredEntity.gameObject.SetActive(false);
            Keypad(root, "2580");
        });
        Use("Knife", "Cheese");
        // Using the knife on the cheese must set the cheese's Crop trigger.
        Assert.True(Anim("Cheese").GetTrigger("Crop"));
        Play.In("Slice").SetActive(true); // the crop animation cuts the slice off
        Use("Slice", "Parrot");
        Assert.True(Anim("Parrot").GetTrigger("Eat"));
        // The code typed here must match the 2580 given to the keypad during setup.
        Type("2580");
        Done(13);
    }

    [Fact]
    public void Level015_PlaceTheWireTapeBothEndsAndPressTheButton()
    {
        Play.Start();
        Play.Level(14, root =>
        {
            var level = root.GetComponent<LevelController>();
            var wire = Play.Part<Level015Wire>(root, "Wire");
            wire.gameObject.AddComponent<BoxCollider2D>();
            wire.wireAnimator = wire.gameObject.AddComponent<Animator>();
            wire.requiredEntity = Play.Item<Entity>(root, "Cable", 1, 1);
            var tape = Play.Part<Level015Tape>(root, "Tape");
            tape.controller = level;
            tape.tapeLeft = Play.Part<SpriteRenderer>(tape.gameObject, "Left");
            tape.tapeRight = Play.Part<SpriteRenderer>(tape.gameObject, "Right");
            // Both halves of the tape start fully transparent (alpha 0). The button is handed
            // these same two renderers.
            tape.tapeLeft.color = tape.tapeRight.color = new Color(1, 1, 1, 0);
            var roll = Play.Item<Entity>(root, "TapeRoll", -1, 1);
            var animator = tape.gameObject.AddComponent<Animator>();
            // Builds one wire end per side, named WireEndLeft and WireEndRight. Each end is told
            // its side name and shares the tape roll, the tape's Animator, the wire and the level.
            foreach (var side in new[] { "Left", "Right" })
            {
                var end = Play.Part<Level015TapOnWire>(root, "WireEnd" + side);
                (end.requiredEntity, end.tapeAnimator, end.position) = (roll, animator, side);
                (end.wireController, end.controller) = (wire, level);
            }
            var button = Play.Part<Level015Button>(root, "Button");
            button.gameObject.AddComponent<SpriteRenderer>();
            (button.levelController, button.tapeLeft, button.tapeRight) = (level, tape.tapeLeft, tape.tapeRight);
        });
        // Placing the cable on the wire must set the wire's Place trigger before any tape is used.
        Use("Cable", "Wire");
        Assert.True(Play.In("Wire").GetComponent<Animator>().GetTrigger("Place"));
        // Using the roll on the left end must set the tape's PlaceLeft trigger.
        Use("TapeRoll", "WireEndLeft");
        var tape = Play.In("Tape").GetComponent<Level015Tape>();
        Assert.True(tape.GetComponent<Animator>().GetTrigger("PlaceLeft"));
        tape.ShowTapeLeft(); tape.Unlock(); // the events of the tape's PlaceLeft animation
        // The right end is only tapped, with no new Pick before it. PlaceRight is still expected,
        // which relies on the roll staying selected after its first use.
        Play.Tap(Play.In("WireEndRight"));
        Assert.True(tape.GetComponent<Animator>().GetTrigger("PlaceRight"));
        tape.ShowTapeRight(); tape.Unlock();
        // The tap on the button comes only after both sides have been shown and unlocked.
        Play.Tap(Play.In("Button"));
        Done(14);
    }

    [Fact]
    public void Level016_ThawTheMatchesLightTheOvenAndMeltTheIce()
    {
        Play.Start();
        Play.Level(15, root =>
        {
            var door = Play.Part<Level016OvenDoor>(root, "OvenDoor");
            door.doorOpened = Play.Part(root, "DoorOpened");
            var oven = Play.Part<Level016OvenRegion>(root, "OvenRegion");
            door.ovenRegion = oven.gameObject;
            // The opened door view, the oven region and, further down, the fire all start
            // inactive.
            door.doorOpened.SetActive(false);
            oven.gameObject.SetActive(false);
            oven.firewoodView01 = Play.Part<Animator>(oven.gameObject, "Firewood01");
            oven.firewoodView02 = Play.Part<Animator>(oven.gameObject, "Firewood02");
            oven.firewood01 = Play.Item<Entity>(root, "Log1", 1, 1);
            oven.firewood02 = Play.Item<Entity>(root, "Log2", 2, 1);
            oven.matches = Play.Item<Entity>(root, "Matches", -1, 1);
            (oven.fire, oven.frozen, oven.ice, oven.controller) = (Play.Part(oven.gameObject, "Fire"), Play.Part(root, "Frozen"), Play.Part(root, "Ice"), root.GetComponent<LevelController>());
            oven.fire.SetActive(false);
            var cube = Play.Part<Level016Froze>(root, "IceCube", -1, 1);
            cube.gameObject.AddComponent<BoxCollider2D>();
            // unfreezeTime is 1. The 1.2 of idle play below must leave the cube frozen, while a
            // press held for 1.2 must thaw it.
            cube.unfreezeTime = 1;
        });
        var cube = Play.In("IceCube");
        Play.Frames(1.2f);
        Assert.True(cube.GetComponent<Collider2D>().enabled); // untouched, it stays frozen
        // The pointer events are sent straight to the cube through ExecuteEvents, using a
        // PointerEventData built without an EventSystem. The same event object is used for the
        // press and the release.
        var press = new PointerEventData(null);
        ExecuteEvents.Execute(cube, press, ExecuteEvents.pointerDownHandler);
        Play.Frames(1.2f);
        ExecuteEvents.Execute(cube, press, ExecuteEvents.pointerUpHandler);
        // After a press held longer than unfreezeTime, the cube's collider must be off.
        Assert.False(cube.GetComponent<Collider2D>().enabled);
        // After the tap, 1.2 of play passes before the oven region is used.
        Play.Tap(Play.In("OvenDoor"));
        Play.Frames(1.2f);
        // Both logs go into the oven region, then the matches, in that order.
        Use("Log1", "OvenRegion");
        Use("Log2", "OvenRegion");
        Use("Matches", "OvenRegion");
        // 4.2 of play gives what the matches start time to run before the final check.
        Play.Frames(4.2f);
        Done(15);
    }

    [Fact]
    public void Level017_TurnTheArrowsToTheirMarks()
    {
        Play.Start();
        Play.Level(16, root =>
        {
            var controller = root.AddComponent<Level017Controller>();
            // Arrow0 starts at 90 degrees and Arrow1 at 0. Each arrow has validRotation -60 and
            // refers back to the controller.
            controller.arrows = new[] { 90f, 0f }.Select((angle, i) =>
            {
                var arrow = Play.Part<Level017Arrow>(root, "Arrow" + i);
                arrow.gameObject.AddComponent<BoxCollider2D>();
                arrow.transform.localEulerAngles = new Vector3(0, 0, angle);
                (arrow.validRotation, arrow.controller) = (-60, controller);
                return arrow;
            }).ToArray();
        });
        // Arrow0 gets 5 taps and Arrow1 gets 2. Each tap is followed by 0.4 of play, so that the
        // next tap lands after the turn.
        foreach (var (arrow, taps) in new[] { ("Arrow0", 5), ("Arrow1", 2) })
            for (int i = 0; i < taps; i++) { Play.Tap(Play.In(arrow)); Play.Frames(0.4f); }
        Done(16);
    }

    [Fact]
    public void Level018_BurnAndBreakTheDoorsArmTheLockAndBlowItUp()
    {
        Play.Start();
        Play.Level(17, root =>
        {
            var normal = Play.Part<Level018NormalDoor>(root, "NormalDoor");
            var hot = Play.Part<Level018HotDoor>(root, "HotDoor");
            hot.gameObject.AddComponent<BoxCollider2D>();
            // The hot door starts inactive, and the normal door holds it as hotDoor.
            hot.gameObject.SetActive(false);
            (normal.autogen, normal.hotDoor, normal.autogenAnimator) = (Play.Item<Entity>(root, "Autogen", 1, 1), hot.gameObject, Play.Part<Animator>(root, "AutogenView"));
            (hot.requiredEntity, hot.animator) = (Play.Item<Entity>(root, "Hammer", 2, 1), hot.gameObject.AddComponent<Animator>());
            hot.carpetScript = Play.Part<Level002Carpet>(root, "Carpet");
            (hot.carpetScript.enabled, hot.carpetScript.leftBounce, hot.carpetScript.rightBounce) = (false, -3, 3);
            var doorLock = Play.Part<Level018Lock>(root, "Lock");
            (doorLock.detonator, doorLock.tnt) = (Play.Item<Entity>(root, "DetonatorItem", -1, 1), Play.Item<Entity>(root, "Tnt", 0, -1));
            (doorLock.detonatorAnimator, doorLock.tntAnimator) = (Play.Part<Animator>(doorLock.gameObject, "DetonatorView"), Play.Part<Animator>(doorLock.gameObject, "TntView"));
            var detonator = Play.Part<Level018Detonator>(root, "Detonator");
            detonator.gameObject.AddComponent<BoxCollider2D>();
            (detonator.doorLock, detonator.controller, detonator.explosion) = (doorLock, root.GetComponent<LevelController>(), Play.Part<Animator>(root, "Explosion").gameObject);
            GameObject View(string name) => Play.Part(detonator.gameObject, name);
            (detonator.handler, detonator.wireBefore, detonator.wireAfter, detonator.house) = (View("Handler"), View("WireBefore"), View("WireAfter"), View("House"));
            (detonator.tnt01, detonator.tnt02, detonator.lockBefore, detonator.lockAfter) = (View("Tnt01"), View("Tnt02"), View("LockBefore"), View("LockAfter"));
        });
        Use("Autogen", "NormalDoor");
        // 3.2 of play passes between the autogen and the hammer, and 2.2 passes after the hammer.
        Play.Frames(3.2f);
        Use("Hammer", "HotDoor");
        Play.Frames(2.2f);
        Play.Drag(Play.In("Carpet"), new Vector3(2, 1, 0)); // the carpet hid the TNT
        // Both items go into the lock, the detonator first, before the detonator itself is tapped.
        Use("DetonatorItem", "Lock");
        Use("Tnt", "Lock");
        Play.Tap(Play.In("Detonator"));
        Play.Frames(1.2f);
        Done(17);
    }

    [Fact]
    public void Level019_StopEachRollerAtItsHolder()
    {
        Play.Start();
        Play.Level(18, root =>
        {
            var controller = root.AddComponent<Level019Controller>();
            (Level019Lever, Transform, Transform) Side(string side, float x)
            {
                var lever = Play.Part<Level019Lever>(root, "Lever" + side, x, -2);
                lever.gameObject.AddComponent<SpriteRenderer>();
                lever.controller = controller;
                var pillar = Play.Part<Level019PillarController>(root, "Pillar" + side, x);
                (pillar.lever, pillar.roller) = (lever, Play.Part(root, "Roller" + side, x));
                return (lever, pillar.roller.transform, Play.Part(root, "Holder" + side, x, 1.5f).transform);
            }
            (controller.leverLeft, controller.rollerLeft, controller.holderLeft) = Side("Left", -1);
            (controller.leverRight, controller.rollerRight, controller.holderRight) = Side("Right", 1);
        });
        // The right lever goes off while the left roller still snaps: the room opens once.
        foreach (var side in new[] { "Left", "Right" }) Play.Tap(Play.In("Lever" + side));
        // 0.15 of play separates the first round of lever taps from the second. Within the second
        // round, the taps are 0.1 apart.
        Play.Frames(0.15f);
        foreach (var side in new[] { "Left", "Right" })
        {
            Play.Tap(Play.In("Lever" + side));
            Play.Frames(0.1f);
        }
        Play.Frames(0.5f);
        Done(18);
        // Assert.Single with a value requires exactly one equal entry in Play.Said. The level_end
        // line for level 18 must therefore appear once, even though both levers went off.
        Assert.Single(Play.Said, "analytics: level_end level=18 success=1");
    }

    [Fact]
    public void Level020_InsertTheDiskPrintThePasswordAndTypeIt()
    {
        Play.Start();
        Play.Level(19, root =>
        {
            var table = Play.Part<Level020Table>(root, "Table");
            table.gameObject.AddComponent<BoxCollider2D>();
            var disk = Play.Item<Entity>(root, "Disk", 1, 0);
            var paper = Play.Item<Entity>(root, "Paper", 2, 0);
            (table.disk, table.paper) = (disk.GetComponent<Collider2D>(), paper.GetComponent<Collider2D>());
            // The disk and the paper start with their colliders disabled, and the table is tapped
            // first in the play-through.
            table.disk.enabled = table.paper.enabled = false;
            var screen = Play.Part<SpriteRenderer>(root, "Screen");
            // The password screen starts transparent and inactive. The computer and the printer
            // both refer to it.
            screen.color = new Color(1, 1, 1, 0);
            screen.gameObject.SetActive(false);
            var computer = Play.Part<Level020Computer>(root, "Computer");
            (computer.requiredEntity, computer.diskViewAnimator, computer.screenPassword) = (disk, Play.Part<Animator>(root, "DiskView"), screen.gameObject);
            var printer = Play.Part<Level20Printer>(root, "Printer");
            (printer.requiredEntity, printer.screenPassword, printer.light) = (paper, screen.gameObject, Play.Part(printer.gameObject, "Light"));
            printer.paperWithNumber = Play.Part(printer.gameObject, "PaperWithNumber");
            // The numbered paper starts inactive under the printer.
            printer.paperWithNumber.SetActive(false);
            Keypad(root, "1379");
        });
        Play.Tap(Play.In("Table"));
        Play.Frames(0.6f);
        Use("Disk", "Computer");
        Play.Frames(1.6f);
        Use("Paper", "Printer");
        // The paper goes in through Use. A separate tap on the printer follows, and then 1.2 of
        // play.
        Play.Tap(Play.In("Printer"));
        Play.Frames(1.2f);
        // The printed paper must end at local y -0.186, compared to three decimal places.
        Assert.Equal(-0.186f, Play.In("Printer/PaperWithNumber").transform.localPosition.y, 3);
        Type("1379");
        Done(19);
    }

    [Fact]
    public void Level021_PlaceTheTntAndFocusTheSunWithTheLoupe()
    {
        Play.Start();
        Play.Level(20, root =>
        {
            var light = Play.Part<Level021Light>(root, "Light");
            var collider = light.gameObject.AddComponent<BoxCollider2D>();
            // The light's collider starts disabled, and the planks are handed that same collider.
            collider.enabled = false;
            var planks = Play.Part<Level021Planks>(root, "Planks");
            (planks.requiredEntity, planks.tntViewAnimator, planks.collider) = (Play.Item<Entity>(root, "Tnt", 1, 1), Play.Part<Animator>(root, "TntView"), collider);
            GameObject View(string name, bool active = true) { var go = Play.Part(light.gameObject, name); go.SetActive(active); return go; }
            (light.controller, light.targetEntity, light.requiredPoint) = (root.GetComponent<LevelController>(), Play.Item<Entity>(root, "Loupe", -1, 1), View("Point").transform);
            // The target point sits at local (1, 0.5) under the light.
            light.requiredPoint.localPosition = new Vector3(1, 0.5f, 0);
            (light.loupeView, light.tntViewFire, light.explosion, light.tntView) = (View("LoupeView", false), View("Fire", false), View("Explosion", false), View("TntView"));
            light.explosion.AddComponent<Animator>();
            (light.planks01, light.planks02, light.brokenPlanks01, light.brokenPlanks02) = (View("Planks01"), View("Planks02"), View("Broken01", false), View("Broken02", false));
            (light.house, light.focusedLight) = (View("House"), View("FocusedLight").AddComponent<SpriteRenderer>());
        });
        Use("Tnt", "Planks");
        Pick("Loupe");
        // The light is dragged to the point's world position while the loupe is still selected
        // from Pick.
        Play.Drag(Play.In("Light"), Play.In("Light/Point").transform.position);
        Play.Frames(3.5f);
        // Broken01, which starts inactive, must be active after 3.5 of play.
        Assert.True(Play.In("Light/Broken01").activeSelf);
        Done(20);
    }

    [Fact]
    public void Level022_FindTheSymbolsWithTheAntennaAndTypeThem()
    {
        Play.Start();
        Play.Level(21, root =>
        {
            var antenna = Play.Part<Level022Anthen>(root, "Antenna");
            antenna.controller = root.GetComponent<LevelController>();
            antenna.signalSound = antenna.gameObject.AddComponent<AudioSource>();
            // There are two points, at (-2, 2) and (2, 1), matched by index with Symbol0 and
            // Symbol1.
            antenna.symbolPoints = new[] { Play.Part(root, "Point0", -2, 2).transform, Play.Part(root, "Point1", 2, 1).transform };
            antenna.symbols = new[] { Play.Part<SpriteRenderer>(root, "Symbol0"), Play.Part<SpriteRenderer>(root, "Symbol1") };
            Keypad(root, "86");
        });
        for (int i = 0; i < 2; i++)
        {
            Play.Drag(Play.In("Antenna"), Play.In("Point" + i).transform.position);
            // Dragging the antenna onto point i must make symbol i fully opaque, alpha 1 to three
            // decimals. The loop then waits 0.4 before the next drag.
            Assert.Equal(1, Play.In("Symbol" + i).GetComponent<SpriteRenderer>().color.a, 3);
            Play.Frames(0.4f);
        }
        // The code typed here must match the 86 given to the keypad during setup.
        Type("86");
        Done(21);
    }

    [Fact]
    public void Level023_HitTheCeilingWithTheAxeAndShakeThePhone()
    {
        Play.Start();
        // Acceleration is set to a steady (0, -1, 0) before the level is built.
        Input.acceleration = new Vector3(0, -1, 0);
        Play.Level(22, root =>
        {
            var axe = Play.Part<Level023Axe>(root, "AxeView");
            var ceil = Play.Part<Level023Ceil>(root, "Ceil");
            (ceil.requiredEntity, ceil.axeViewAnimator) = (Play.Item<Entity>(root, "Axe", 1, 1), axe.gameObject.AddComponent<Animator>());
            (axe.openedCeil, axe.turel) = (Play.Part(root, "OpenedCeil"), Play.Part(root, "Turel"));
            axe.openedCeil.SetActive(false);
            axe.turel.AddComponent<Animator>();
            // The turret gets a RoomController pointed at the level. That RoomController receives
            // SetDoorsOpened below.
            axe.turel.AddComponent<RoomController>().levelController = root.GetComponent<LevelController>();
        });
        Use("Axe", "Ceil");
        Assert.True(Play.In("AxeView").GetComponent<Animator>().GetTrigger("Hit"));
        Play.In("AxeView").SendMessage("OnCeilHit"); // the hit animation's event
        var turel = Play.In("Turel");
        // A second and a half of shaking is enough.
        for (int i = 0; i < 5; i++)
        {
            // Five steps of 0.3 each. x alternates 0.2, -0.2, 0.2, -0.2, 0.2, while y stays at -1.
            Input.acceleration = new Vector3(i % 2 == 0 ? 0.2f : -0.2f, -1, 0);
            Play.Frames(0.3f);
        }
        Assert.True(turel.GetComponent<Animator>().GetTrigger("Show"));
        // Acceleration goes back to zero before the room is opened.
        Input.acceleration = Vector3.zero;
        turel.SendMessage("SetDoorsOpened"); // the turret's show animation ends by opening the room
        Done(22);
    }
}
