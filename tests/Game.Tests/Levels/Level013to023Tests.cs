using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class Level013to023Tests
{
    static void Done(int id)
    {
        Play.Frames(2);
        Assert.Equal(2, Play.State(id));
        Assert.Equal(1, Play.State(id + 1));
    }

    // A keypad object as the levels' prefabs have it: a tap shows the shared keypad, the code opens the room.
    static void Keypad(GameObject root, string code)
    {
        var safe = Play.Part(root, "Safe");
        var keys = safe.AddComponent<LevelKeyboardController>();
        var pad = safe.AddComponent<Level013Keyboard>();
        keys.validPassword = code;
        keys.onValidPasswordEntered = "OnKeyboardValidPasswordEntered";
        keys.onValidPasswordEnteredComponent = pad;
        pad.levelController = root.GetComponent<LevelController>();
    }

    static void Type(string code)
    {
        Play.Tap(Play.In("Safe"));
        foreach (var c in code) Play.Tap("Key" + c);
    }

    // Picks the item up, selects its cell and taps the target with it.
    static void Use(string item, string target)
    {
        var entity = Play.In(item).GetComponent<Entity>();
        Play.Tap(entity.gameObject);
        Play.Tap(GameManager.Instance.GetInventoryController().cells.Find(c => c.GetEntity() == entity).gameObject);
        Play.Tap(Play.In(target));
    }

    static Animator Anim(string path) => Play.In(path).GetComponent<Animator>();

    [Fact]
    public void Level013_TypeThePasswordOnTheKeypad()
    {
        Play.Start();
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
            cheese.requiredEntity = Play.Item<Entity>(root, "Knife", 1, 1);
            cheese.cheeseAnimator = cheese.gameObject.AddComponent<Animator>();
            var parrot = Play.Part<Level014Parrot>(root, "Parrot");
            parrot.gameObject.AddComponent<Animator>();
            parrot.requiredEntity = Play.Item<Entity>(root, "Slice", -1, 0);
            parrot.requiredEntity.gameObject.SetActive(false);
            Keypad(root, "2580");
        });
        Use("Knife", "Cheese");
        Assert.True(Anim("Cheese").GetTrigger("Crop"));
        Play.In("Slice").SetActive(true); // the crop animation cuts the slice off
        Use("Slice", "Parrot");
        Assert.True(Anim("Parrot").GetTrigger("Eat"));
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
            tape.tapeLeft.color = tape.tapeRight.color = new Color(1, 1, 1, 0);
            var roll = Play.Item<Entity>(root, "TapeRoll", -1, 1);
            var animator = tape.gameObject.AddComponent<Animator>();
            foreach (var side in new[] { "Left", "Right" })
            {
                var end = Play.Part<Level015TapOnWire>(root, "WireEnd" + side);
                (end.requiredEntity, end.tapeAnimator, end.position, end.wireController, end.controller) = (roll, animator, side, wire, level);
            }
            var button = Play.Part<Level015Button>(root, "Button");
            button.gameObject.AddComponent<SpriteRenderer>();
            (button.levelController, button.tapeLeft, button.tapeRight) = (level, tape.tapeLeft, tape.tapeRight);
        });
        Use("Cable", "Wire");
        Use("TapeRoll", "WireEndLeft");
        var tape = Play.In("Tape").GetComponent<Level015Tape>();
        tape.ShowTapeLeft(); tape.Unlock(); // the events of the tape's PlaceLeft animation
        Play.Tap(Play.In("WireEndRight"));
        tape.ShowTapeRight(); tape.Unlock();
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
            cube.unfreezeTime = 1;
        });
        var cube = Play.In("IceCube");
        Assert.True(cube.GetComponent<Collider2D>().enabled); // untouched, it stays frozen
        var press = new PointerEventData(null);
        ExecuteEvents.Execute(cube, press, ExecuteEvents.pointerDownHandler);
        Play.Frames(1.2f);
        ExecuteEvents.Execute(cube, press, ExecuteEvents.pointerUpHandler);
        Assert.False(cube.GetComponent<Collider2D>().enabled);
        Play.Tap(Play.In("OvenDoor"));
        Play.Frames(1.2f);
        Use("Log1", "OvenRegion");
        Use("Log2", "OvenRegion");
        Use("Matches", "OvenRegion");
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
            controller.arrows = new[] { 90f, 0f }.Select((angle, i) =>
            {
                var arrow = Play.Part<Level017Arrow>(root, "Arrow" + i);
                arrow.gameObject.AddComponent<BoxCollider2D>();
                arrow.transform.localRotation = Quaternion.Euler(0, 0, angle);
                (arrow.validRotation, arrow.controller) = (-60, controller);
                return arrow;
            }).ToArray();
        });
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
        Play.Frames(3.2f);
        Use("Hammer", "HotDoor");
        Play.Frames(2.2f);
        Play.Drag(Play.In("Carpet"), new Vector3(2, 1, 0)); // the carpet hid the TNT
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
        foreach (var side in new[] { "Left", "Right" })
        {
            Play.Tap(Play.In("Lever" + side));
            Play.Frames(0.15f);
            Play.Tap(Play.In("Lever" + side));
        }
        Done(18);
    }
}
