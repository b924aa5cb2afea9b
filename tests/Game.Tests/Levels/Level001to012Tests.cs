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
        level.transform.Find("Button").SendMessage("OpenDoors");
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(0));
        Assert.Equal(1, Play.State(1));
    }

    // Takes an item of the level, selects its cell and taps the target with it.
    static void Use(string item, string target)
    {
        var go = Play.In(item);
        Play.Tap(go);
        Play.Frames(1);
        Play.Tap(go.transform.parent.gameObject);
        Play.Tap(Play.In(target));
    }

    // An animation event after the animator's trigger, as the engine would call it.
    static void Event(Animator animator, string trigger, string method)
    {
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
            With<Animator>(root);
            With<RoomController>(root).levelController = root.GetComponent<LevelController>();
            var carpet = Play.Part<Level002Carpet>(root, "Carpet", 0, -2);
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
            room.controller = With<IndustrialController>(room.gameObject).controller = root.GetComponent<LevelController>();
            var clock = Play.Part<IndustrialClock>(root, "Clock");
            clock.industrialAnimator = animator;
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
            box.handler = Play.Part(root, "Handle", 0, 1);
            box.handler.SetActive(false);
            box.numbers = new Level004Number[10];
            for (int i = 0; i < 10; i++)
                With<SpriteRenderer>((box.numbers[i] = Play.Part<Level004Number>(root, "Number" + i)).gameObject);
        });
        var box = Play.In("Box");
        Play.Tap(box);
        ExecuteEvents.Execute(box, new PointerEventData(null), ExecuteEvents.pointerDownHandler);
        Play.Frames(4);
        Assert.Equal(2, Play.State(3));
        Assert.Equal(1, Play.State(4));
    }
}
