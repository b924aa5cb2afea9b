/*
 * Drives whole game flows through the Play helper: each test starts the game with Play.Start and
 * builds a level with Play.Level and a callback that adds the parts it needs. It then acts with
 * taps, selections, direct calls and sent messages, letting time pass with Play.Frames before
 * checking. Results are read back from the game manager, from scene objects found by name, from
 * Play.State and Play.Text, and from Play.Said, a list of lines such as "sound: …", "analytics: …"
 * and "ad: …" that the checks search. Checks follow the order a player would go through, so later
 * steps rely on the state the earlier ones left.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class FlowTests
{
    [Fact]
    public void LoadingALevelFadesReplacesTheLevelAndWaitsForAnInterstitial()
    {
        var gm = Play.Start();
        var first = Play.Level(0, root => { });
        Assert.Equal("SceneHolder", first.transform.parent.name);
        // Level id 0 shows as "Level 001", so the label counts from 1 with three digits; the same
        // rule gives "010" for id 9 below.
        Assert.Equal("Level 001", Play.Text("LevelName"));
        Assert.False(gm.menu.activeSelf);
        Assert.True(gm.inventory.activeSelf);
        Assert.Equal("MusicGame", gm.musicAudioSource.clip.name);
        Assert.Contains("analytics: level_start level=0", Play.Said);
        // After ChangeLanguage the label for id 9 reads in the other language, and loading ids 7
        // to 9 in turn replaces the first level each time.
        gm.ChangeLanguage();
        for (int id = 7; id < 10; id++) Play.Level(id, root => { });
        // Checked with == rather than Assert.Null: the variable still holds the reference, so only
        // the object type's own equality operator can report the replaced level as gone.
        Assert.True(first == null);
        Assert.Equal("Уровень 010", Play.Text("LevelName"));

        // The interstitial is made ready before the load, and level 10 is loaded through
        // gm.LoadLevel after Play.Prefab rather than through Play.Level, so the checks below see
        // the load as it unfolds.
        Appodeal.MakeReadyForTest(Appodeal.INTERSTITIAL);
        Play.Prefab(10, root => { });
        gm.LoadLevel(10);
        // After Play.Frames(2.5f) the ad has been shown while no level is current. Only after
        // Play.Frames(2) more is level 10 in place, with the black cover's alpha back to 0 to 2
        // decimals, so the ad falls between removing the old level and showing the new one.
        Play.Frames(2.5f);
        Assert.Contains("ad: interstitial shown", Play.Said);
        Assert.Null(gm.GetCurrentLevel());
        Play.Frames(2);
        Assert.Equal(10, gm.GetCurrentLevel().id);
        Assert.Equal(0, gm.blackHoverBetweenLevelsCanvasGroup.alpha, 2);
    }

    [Fact]
    public void OpeningTheRoomCompletesTheLevelAndTheElevatorGoesOn()
    {
        var gm = Play.Start();
        PlayerPrefs.SetInt("LEVEL002_STATE", 2);
        var level = Play.Level(1, root =>
        {
            Play.Part<Elevator>(root, "Elevator");
            var room = Play.Part(root, "Room");
            root.GetComponent<LevelController>().roomAnimator = room.AddComponent<Animator>();
            var controller = room.AddComponent<RoomController>();
            controller.levelController = root.GetComponent<LevelController>();
            controller.openDoorsSound = new AudioClip("Doors");
        });
        // The first elevator tap comes before the room is open, and the level is still id 1 after
        // OpenRoom and one frame.
        Play.Tap("Elevator");
        level.OpenRoom();
        Play.Frames(1);
        Assert.Equal(1, gm.GetCurrentLevel().id);
        Assert.True(Play.In("Room").GetComponent<Animator>().GetTrigger("OpenDoors"));
        Assert.Equal(0, Play.State(1));
        // The two messages stand in for the room's animation events. After them the Doors clip has
        // played, the states read 2, and level_end with success=1 is logged.
        Play.In("Room").SendMessage("PlayOpenDoorsSound");
        Play.In("Room").SendMessage("SetDoorsOpened");
        Assert.Contains("sound: Doors", Play.Said);
        Assert.Equal(2, Play.State(1));
        Assert.Equal(2, Play.State(2));
        Assert.Contains("analytics: level_end level=1 success=1", Play.Said);
        // With level id 1 done, tapping the elevator shows LastLevelDialog within one frame.
        Play.Tap("Elevator");
        Play.Frames(1);
        Assert.Contains("dialog shown: LastLevelDialog", Play.Said);

        level = Play.Level(0, root => Play.Part<Elevator>(root, "Elevator"));
        // While the level is locked, the camera's Physics2DRaycaster mask is limited to the
        // Default and UI layers.
        level.Lock();
        Assert.Equal(LayerMask.GetMask("Default", "UI"), Camera.main.GetComponent<Physics2DRaycaster>().eventMask.value);
        level.Unlock();
        // Shake and OpenRoom run together. After Play.Frames(0.5f) the state is 1; after 0.6 more
        // the left door stands at x -1 to 3 decimals, the level has settled exactly at (0, 1, 0),
        // and the state is 2.
        level.Shake(0.5f, 0.3f);
        level.OpenRoom();
        Play.Frames(0.5f);
        Assert.Equal(1, Play.State(0));
        Play.Frames(0.6f);
        Assert.Equal(-1f, level.doorLeft.localPosition.x, 3);
        Assert.Equal(Vector3.up, level.transform.position);
        Assert.Equal(2, Play.State(0));
        // Tapping the elevator now moves on to level id 1 within Play.Frames(1.5f).
        Play.Tap("Elevator");
        Play.Frames(1.5f);
        Assert.Equal(1, gm.GetCurrentLevel().id);
    }

    [Fact]
    public void ATapMissesALockedLevelAndAnObjectWithItsCollidersOff()
    {
        Play.Start();
        var level = Play.Level(0, root => Play.Item<Entity>(root, "Key"));
        var key = Play.In("Key");
        var cell = Play.Find("Cell0").GetComponent<Cell>();
        // The tap while locked and the tap with the collider off both come before the one
        // Play.Frames(1). The empty cell after it therefore shows that neither tap took the key.
        level.Lock();
        Play.Tap(key);
        level.Unlock();
        key.GetComponent<Collider2D>().enabled = false;
        Play.Tap(key);
        Play.Frames(1);
        Assert.True(cell.isEmpty());
        key.GetComponent<Collider2D>().enabled = true;
        // With the collider back on, the same tap puts the key into Cell0.
        Play.Tap(key);
        Play.Frames(1);
        Assert.False(cell.isEmpty());
    }

    [Fact]
    public void InventoryTakesSelectsAndCombinesItems()
    {
        var gm = Play.Start();
        Play.Level(0, root =>
        {
            // Items are placed at the given x and y in the level. The knife's combineWithEntities
            // has null in its first slot and the sponge in its second.
            Play.Item<Entity>(root, "Spray", 1, 1);
            var sponge = Play.Item<Entity>(root, "Sponge", -1, 1);
            var knife = Play.Item<ExtendedEntity>(root, "Knife", 2, 0);
            knife.transform.localScale = new Vector3(4, 2, 1);
            knife.combineWithEntities = new Entity[] { null, sponge };
            knife.combineResult = Play.Item<Entity>(root, "Slices", 0, 2);
            knife.usageResult = Play.Item<Entity>(root, "Handle", 0, 2.5f);
            knife.usageResult.gameObject.SetActive(false); // shown only by the knife's use
            for (int i = 0; i < 6; i++) Play.Item<Entity>(root, "Coin" + i, -2, -1);
        });
        bool pushed = false;
        // The push action is set on the spray before it is tapped. It is checked after the knife
        // tap too, along with the pick sound and a PushEffect clone in the scene.
        Play.In("Spray").GetComponent<Entity>().SetOnPushAction(() => pushed = true);
        Play.Tap(Play.In("Spray"));
        Play.Tap(Play.In("Knife"));
        Assert.True(pushed);
        Assert.Contains("sound: PickItem", Play.Said);
        Assert.NotNull(GameObject.Find("PushEffect(Clone)"));
        Play.Tap(Play.In("Sponge"));
        Play.Frames(1);
        var cell = Play.Find("Cell2").GetComponent<Cell>();
        var knife = Play.Find("Cell1").GetComponent<Cell>().GetEntity();
        Assert.Equal("Knife", knife.name);
        // The knife was scaled 4 by 2 in the level but has an x scale of 0.25 once in Cell1, and
        // its collider is off while it is held.
        Assert.Equal(0.25f, knife.transform.localScale.x, 3);
        Assert.False(knife.GetComponent<Collider2D>().enabled);
        // Using the knife brings its inactive usageResult, Handle, into Cell3, active and at a
        // local z of -16.
        knife.Use();
        Play.Frames(1);
        var handle = Play.Find("Cell3").GetComponent<Cell>().GetEntity();
        Assert.Equal("Handle", handle.name);
        Assert.True(handle.gameObject.activeSelf);
        Assert.Equal(-16f, handle.transform.localPosition.z);
        // Select(0) then Select(1) leaves Cell0's toggle off, and selecting Cell1 a second time
        // turns its own toggle off.
        Play.Select(0);
        Play.Select(1);
        Assert.False(Play.Find("Cell0").GetComponent<Toggle>().isOn);
        Play.Select(1);
        Assert.False(Play.Find("Cell1").GetComponent<Toggle>().isOn);
        // Selecting the knife's cell and then the next one combines knife and sponge: Slices takes
        // Cell1 and Cell2 is emptied.
        Play.Select(1);
        Play.Select(2);
        Play.Frames(1);
        Assert.Equal("Slices", Play.Find("Cell1").GetComponent<Cell>().GetEntity().name);
        Assert.True(cell.isEmpty());
        // Once the coins have filled the free cells, Coin3 is left at its x of -2 and GetFreeCell
        // gives null. ShowMainMenu then frees cells again, Cell5 among them.
        for (int i = 0; i < 6; i++) Play.Tap(Play.In("Coin" + i));
        Play.Frames(1);
        Assert.Equal(-2f, Play.In("Coin3").transform.localPosition.x);
        Assert.Null(gm.GetInventoryController().GetFreeCell());
        gm.ShowMainMenu();
        Play.Frames(1);
        Assert.NotNull(gm.GetInventoryController().GetFreeCell());
        Assert.True(Play.Find("Cell5").GetComponent<Cell>().isEmpty());
    }

    [Fact]
    public void KeypadChecksTheLevelsCode()
    {
        var gm = Play.Start();
        var level = Play.Level(0, root =>
        {
            var safe = Play.Part<LevelKeyboardController>(root, "Safe");
            safe.validPassword = "42";
            safe.onValidPasswordEntered = "OpenRoom";
            safe.onValidPasswordEnteredComponent = root.GetComponent<LevelController>();
        });
        // The keypad is found by name, and ShowKeyboard sent to the level's
        // LevelKeyboardController opens it.
        var keypad = Play.Find("KeyboardWrapper").GetComponent<KeyboardController>();
        Play.In("Safe").SendMessage("ShowKeyboard");
        Assert.True(keypad.Visible);
        // Two keys that do not spell "42" give ERROR. The next key after the error, followed by
        // Keyc, leaves the field empty.
        Play.Tap("Key1");
        Play.Tap("Key2");
        Assert.Equal("ERROR", Play.Text("Password"));
        Play.Tap("Key4");
        Play.Tap("Keyc");
        Assert.Equal("", Play.Text("Password"));
        Play.Tap("Key4");
        Play.Tap("Key2");
        // The right code shows SUCCESS, and after Play.Frames(1.5f) the state is 2, the level's
        // OpenRoom being the method named in onValidPasswordEntered.
        Assert.Equal("SUCCESS", Play.Text("Password"));
        Play.Frames(1.5f);
        Assert.Equal(2, Play.State(0));
        // Keyx hides the keypad, and loading a level while it is open hides it as well.
        Play.Tap("Keyx");
        Assert.False(keypad.Visible);
        Play.In("Safe").SendMessage("ShowKeyboard");
        gm.LoadLevel(0);
        Assert.False(keypad.Visible);
    }

    [Fact]
    public void MasterShowsTheLevelsHintAndTheLastLevelsWord()
    {
        Play.Start();
        var level = Play.Level(0, root =>
        {
            // helpID picks the hint text, here the English line checked below.
            Play.Part<LevelMasterController>(root, "Hint").helpID = "HelpLevel001";
            Play.Part<LastLevel>(root, "LastDoor");
        });
        Assert.True(Master.Instance.gameObject.activeSelf);
        Assert.Equal("Tap the button to open the doors", Play.Text("HelpLabel"));
        // Once hidden, the master stays hidden when LastDoor is tapped before the room is open.
        // After OpenRoom the same tap shows the last level's line, with the balloon fully opaque.
        Master.Instance.Hide();
        Play.Frames(1);
        Play.Tap("LastDoor");
        Assert.False(Master.Instance.gameObject.activeSelf);
        level.OpenRoom();
        Play.Frames(1.5f);
        Play.Tap("LastDoor");
        Assert.Equal("You have opened every door. New levels are coming soon!", Play.Text("HelpLabel"));
        Assert.Equal(1f, Play.Find("Balloon").GetComponent<Image>().color.a);
    }

    [Fact]
    public void HintsFollowTheAnimatorAndTheLevelsParts()
    {
        Play.Start();
        Play.Level(2, root =>
        {
            var clock = Play.Part<IndustrialClock>(root, "Clock");
            clock.industrialAnimator = clock.gameObject.AddComponent<Animator>();
            var hint = Play.Part(root, "Hint");
            // The animator's state string is what the help script reads, so Level003Help starts in
            // PickTheScrap, the state set here.
            hint.AddComponent<Animator>().state = "PickTheScrap";
            hint.AddComponent<Level003Help>().clockController = clock;
            var top = Play.Part<MagicHole>(root, "TopHole");
            top.openedDoor = Play.Part(root, "OpenedDoor");
            top.room = Play.Part(root, "View");
            var hint7 = Play.Part(root, "Hint7");
            hint7.AddComponent<Animator>().state = "OpenHole";
            var help7 = hint7.AddComponent<Level007Help>();
            help7.topHoleController = help7.bottomHoleController = top;
        });
        var help = Play.In("Hint").GetComponent<Level003Help>();
        Assert.Equal(Level003Help.States.PickTheScrap, help.GetState());
        // A tap on the clock sets InPast. With the clock's animator moved to GoPast, the next tap
        // clears it.
        Play.Tap("Clock");
        Assert.True(help.GetValue("InPast"));
        Play.In("Clock").GetComponent<Animator>().state = "GoPast";
        Play.Tap("Clock");
        Assert.False(help.GetValue("InPast"));
        // Two taps on the top hole, with waits between, leave Level007Help reporting HoleOpened
        // and not OnTop; both of its hole fields point at this one MagicHole.
        Play.Tap("TopHole");
        Play.Frames(0.6f);
        Play.Tap("TopHole");
        Play.Frames(1.1f);
        var help7 = Play.In("Hint7").GetComponent<Level007Help>();
        Assert.True(help7.GetValue("HoleOpened"));
        Assert.False(help7.GetValue("OnTop"));

        var pointer = Play.Find("Pointer").transform;
        // Help.Instance moves the shared pointer. A drag from (0, 0) to (2, 0) has it at x 2, to 2
        // decimals, after Play.Frames(1.6f); a tap at (1, 1) puts it there exactly and sets its
        // Tap trigger.
        Help.Instance.Drag(new Vector2(0, 0), new Vector2(2, 0));
        Play.Frames(1.6f);
        Assert.Equal(2f, pointer.localPosition.x, 2);
        Help.Instance.Tap(new Vector2(1, 1));
        Play.Frames(1);
        Assert.Equal(new Vector3(1, 1, 0), pointer.localPosition);
        Assert.True(pointer.GetComponent<Animator>().GetTrigger("Tap"));
    }

    [Fact]
    public void SoundsPlayOnFreeSourcesOnlyWithSoundOn()
    {
        Play.Start();
        var audio = AudioManager.Instance;
        // A delay of 0.5 holds the sound back: it is not logged after Play.Frames(0.3f), but it is
        // after 0.3 more.
        audio.PlaySound(new AudioClip("Later"), 0.5f);
        Play.Frames(0.3f);
        Assert.DoesNotContain("sound: Later", Play.Said);
        Play.Frames(0.3f);
        Assert.Contains("sound: Later", Play.Said);
        audio.PlayTapSound();
        Assert.Contains("sound: Tap", Play.Said);
        var effects = Play.Find("GameManager").AddComponent<AnimationPlaySound>();
        effects.sound01 = new AudioClip("Creak");
        effects.PlaySound01();
        Assert.Contains("sound: Creak", Play.Said);
        var clip = new AudioClip("Bell", 5f);
        // Sixteen plays of a 5-second clip overlap, yet Bell is logged 12 times, so plays beyond
        // the free sources are not logged.
        for (int i = 0; i < 16; i++) audio.PlaySound(clip);
        Assert.Equal(12, Play.Said.FindAll(s => s == "sound: Bell").Count);
        // With sound turned off, a play logs nothing.
        audio.SetSoundEnabled(false);
        audio.PlaySound(new AudioClip("Silent"));
        Assert.DoesNotContain("sound: Silent", Play.Said);

        // Log outside a player leaves Out empty. AppendLog with 2 gives six spaces before "step"
        // and a newline, read back by Out(true), and the plain Out() afterwards is empty.
        GameTools.Log("not in a player");
        Assert.Equal("", GameTools.Instance.Out());
        GameTools.Instance.AppendLog("step", 2);
        Assert.Equal("      step\n", GameTools.Instance.Out(true));
        Assert.Equal("", GameTools.Instance.Out());
    }
}
