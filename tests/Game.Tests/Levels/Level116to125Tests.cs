/*
 * These tests build levels 116 to 125 in code, wiring components and their serialized fields the
 * way a prefab would. Each test then drives the level with taps, drags, swipes or inventory
 * selections and checks the resulting level states. Every test follows the same order: Play.Start,
 * then Play.Level with an index one below the level number in its name and a builder callback,
 * then inputs separated by frame waits. Set, Pic, Items, Send and Swipe are shared helpers used by
 * the builders and the input steps. Opened is the shared check at the end of most tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game.Levels.Level116;
using Game.Levels.Level118;
using Game.Levels.Level120;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class Level116to125Tests
{
    // Sets fields as the prefab does, private [SerializeField] ones included: name, value, name, value...
    static void Set(object o, params object[] fields)
    {
        // Private serialized fields are only visible with NonPublic, so the flags cover both
        // public and private instance fields.
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // Arguments are read in name and value pairs. An odd count throws IndexOutOfRangeException
        // at fields[i + 1].
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo f = null;
            // GetField does not return private fields declared on a base class, so the loop walks
            // up the type chain until one declares the name. An unknown name runs t past object to
            // null and throws NullReferenceException.
            for (var t = o.GetType(); f == null; t = t.BaseType) f = t.GetField((string)fields[i], all);
            // The value must be assignable to the field's type, or SetValue throws
            // ArgumentException.
            f.SetValue(o, fields[i + 1]);
        }
    }

    /// <summary>
    /// Makes a sprite part under parent at (x, y) and gives it a sprite named after the part, so
    /// renderers handed to levels are never spriteless.
    /// </summary>
    static SpriteRenderer Pic(GameObject parent, string name, float x = 0, float y = 0)
    {
        var r = Play.Part<SpriteRenderer>(parent, name, x, y);
        r.sprite = new Sprite(name);
        return r;
    }

    // A pointer event at a world point on go, as the event system sends it.
    static void Send<T>(GameObject go, Vector3 p, ExecuteEvents.EventFunction<T> f) where T : IEventSystemHandler =>
        ExecuteEvents.Execute(go, new PointerEventData(null) { position = Camera.main.WorldToScreenPoint(p), pointerCurrentRaycast = new RaycastResult { gameObject = go, worldPosition = p } }, f);

    // Presses go, drags one unit along dir, holds for a while and lets go.
    static void Swipe(GameObject go, Vector3 dir, float hold)
    {
        // Down and drag events both use world points on go itself, and the drag lands exactly one
        // unit along dir.
        var p = go.transform.position;
        Send(go, p, ExecuteEvents.pointerDownHandler);
        Send(go, p + dir, ExecuteEvents.dragHandler);
        // hold is the time spent between the drag and the release. Level125 passes 0, so it
        // releases right after dragging.
        Play.Frames(hold);
        Send(go, p + dir, ExecuteEvents.pointerUpHandler);
    }

    // A list of a level's nested serialized class, each item's fields given as name, value pairs.
    static IList Items(Type owner, string type, params object[][] items)
    {
        // The nested type may be private, so both visibilities are searched.
        var t = owner.GetNestedType(type, BindingFlags.Public | BindingFlags.NonPublic);
        // The list is built as a List of the exact nested type because a List<object> could not be
        // assigned to the level's typed field in Set.
        var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(t));
        foreach (var fields in items)
        {
            // Passing true lets Activator use a non-public parameterless constructor.
            var item = Activator.CreateInstance(t, true);
            Set(item, fields);
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// For example, Opened(115) asserts that State(115) is 2 and State(116) is 1.
    /// </summary>
    static void Opened(int id)
    {
        Assert.Equal(2, Play.State(id));
        Assert.Equal(1, Play.State(id + 1));
    }

    /// <summary>
    /// Bottle capacities are 8, 5 and 3, and each bottle gets one cell per unit. Pour i moves from
    /// b[i] to b[(i + 1) % 3], so the pours are 8→5, 5→3 and 3→8.
    /// </summary>
    [Fact]
    public void Level116_PoursEightIntoFourAndFour()
    {
        Play.Start();
        Play.Level(115, root =>
        {
            var c = Play.Part<Level116Controller>(root, "Controller");
            var b = new[] { 8, 5, 3 }.Select(n =>
            {
                var bottle = Play.Part<Level116Bottle>(root, "Bottle" + n);
                bottle.cells = Enumerable.Range(0, n).Select(i => Pic(bottle.gameObject, "Cell" + i)).ToArray();
                return bottle;
            }).ToArray();
            c.bottle = b[0]; c.bottles = b; c.requiredPower = new[] { 4, 4, 0 };
            c.controller = root.GetComponent<LevelController>();
            for (int i = 0; i < 3; i++)
            {
                var pour = Play.Part<Level116Control>(root, "Pour" + i);
                pour.bottleSrc = b[i]; pour.bottleDst = b[(i + 1) % 3]; pour.controller = c;
            }
        });
        // From a full first bottle the taps give 3,5,0, then 3,2,3, then 6,2,0, then 6,0,2, then
        // 1,5,2, then 1,4,3, and finally 4,4,0, which matches requiredPower.
        foreach (var i in new[] { 0, 1, 2, 1, 0, 1, 2 }) { Play.Tap(Play.In("Pour" + i)); Play.Frames(0.8f); }
        Play.Frames(1.5f);
        Opened(115);
    }

    [Fact]
    public void Level118_RevealsMatchingPairs()
    {
        Play.Start();
        Play.Level(117, root =>
        {
            var c = Play.Part<Level118Controller>(root, "Controller");
            c.leftPanel = Play.Part(root, "Left").transform;
            c.rightPanel = Play.Part(root, "Right").transform;
            c.controller = root.GetComponent<LevelController>();
            c.cells = Enumerable.Range(0, 4).Select(i =>
            {
                var cell = Pic(root, "Cell" + i).gameObject;
                cell.AddComponent<BoxCollider2D>();
                return cell.AddComponent<Level118Cell>();
            }).ToArray();
            // i ^ 1 links cells 0 with 1 and 2 with 3. Tapping 0 then 2 is a mismatch, while 0
            // with 1 and 3 with 2 are the two matching pairs.
            foreach (var (cell, i) in c.cells.Select((x, i) => (x, i))) { cell.controller = c; cell.linkedCell = c.cells[i ^ 1]; }
        });
        // A wrong pair first: both cells hide again.
        foreach (var i in new[] { 0, 2, 0, 1, 3, 2 }) { Play.Tap(Play.In("Cell" + i)); Play.Frames(0.6f); }
        Play.Frames(2.5f);
        Opened(117);
        // Assert.Single with an expected value requires exactly one matching entry, so the
        // level-end analytics line must be logged once, not once per pair.
        Assert.Single(Play.Said, "analytics: level_end level=117 success=1");
    }

    [Fact]
    public void Level119_DragsTheMirrorOffTheRayToTheTargetBehindIt()
    {
        Play.Start();
        Play.Level(118, root =>
        {
            var field = Play.Part<Level119Field>(root, "Field");
            Set(field, "controller", root.GetComponent<LevelController>());
            // Cells sit at (1, -1) and (1, -2), named Cell1 and Cell2 from their y values. The
            // target is at (2, -2), level with Cell2.
            var cells = new[] { 1f, 2f }.Select(y => Play.Part<Level119Cell>(field.gameObject, "Cell" + y, 1, -y)).ToArray();
            // The two ray points each get their own renderer, set through the private field.
            for (int i = 0; i < 2; i++) Set(Play.Part<Level119Point>(field.gameObject, "Point" + i), "_rayRenderer", Pic(field.gameObject, "Ray" + i));
            var target = Pic(field.gameObject, "Target", 2, -2).gameObject.AddComponent<Level119Target>();
            target.gameObject.AddComponent<CircleCollider2D>().radius = 0.2f;
            target.gameObject.layer = LayerMask.NameToLayer("Targets");
            var mirror = Play.Part(cells[0].gameObject, "Mirror");
            mirror.layer = LayerMask.NameToLayer("Mirrors");
            mirror.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.1f);
            var drag = mirror.AddComponent<Level119Mirror>();
            // Both directions within ±5 leave the drag effectively unconstrained on this small
            // field.
            drag.dragTarget = mirror.transform; drag.dragDirection = Level120Drag.Direction.Both;
            drag.verticalLimits = drag.horizontalLimits = new Vector2(-5, 5);
            // Mirror and cell reference each other, and the field also lists the mirror, so all
            // three sides of the link are filled.
            Set(drag, "_parentCell", cells[0], "_field", field); Set(cells[0], "_mirror", drag);
            Set(field, "_mirrors", new List<Level119Mirror> { drag });
        });
        // The mirror on Cell1 turns the ray up before it reaches the target.
        Assert.True(Play.In("Field/Point1").activeSelf);
        // The target must start unlit, which shows that the later drag is what completes the
        // level.
        Assert.False(Play.In("Field/Target").GetComponent<Level119Target>().Activated());
        // The mirror is moved from Cell1 onto Cell2's position, taking it off the ray's path at y
        // = -1.
        Play.Drag(Play.In("Field/Cell1/Mirror"), Play.In("Field/Cell2").transform.position);
        Play.Frames(5f);
        Opened(118);
    }

    [Fact]
    public void Level120_SlidesTheBarAsideAndTheGoldenBlockOut()
    {
        Play.Start();
        Play.Level(119, root =>
        {
            var field = Play.Part<Level120Field>(root, "Field");
            field.controller = root.GetComponent<LevelController>();
            field.shadowRenderer = Pic(root, "Shadow");
            field.blocks = new[] { (18, Level120Drag.Direction.Horizontal), (21, Level120Drag.Direction.Vertical) }.Select(b =>
            {
                // Blocks sit on a six-wide grid with a 0.51 step. Block 18 is column 0, row 3, at
                // (-1.326, 0.153). Block 21 is column 3, row 3, at (0.204, 0.153).
                var block = Play.Part<Level120Block>(field.gameObject, "Block" + b.Item1, 0.51f * (b.Item1 % 6) - 1.326f, 0.51f * (b.Item1 / 6) - 1.377f);
                block.cellID = b.Item1; block.size = 2; block.dragDirection = b.Item2; block.field = field; block.dragTarget = block.transform;
                return block;
            }).ToArray();
            // The first block, the horizontal Block18, is the golden one.
            field.goldenBlock = field.blocks[0];
            field.blocksColliders = field.blocks.Select(b => (Collider2D)b.gameObject.AddComponent<BoxCollider2D>()).ToArray();
        });
        // 1.02 is two grid steps down for the vertical bar. It moves first because it lies in
        // Block18's row.
        Play.Drag(Play.In("Field/Block21"), Play.In("Field/Block21").transform.position + new Vector3(0, -1.02f));
        Play.Frames(0.5f);
        // 2.04 is four grid steps right for the golden block.
        Play.Drag(Play.In("Field/Block18"), Play.In("Field/Block18").transform.position + new Vector3(2.04f, 0));
        Play.Frames(4f);
        Opened(119);
    }

    [Fact]
    public void Level121_BreaksTheBarrelLinksTheChainAndTakesTheKey()
    {
        Play.Start();
        Play.Level(120, root =>
        {
            Entity hook = Play.Item<Entity>(root, "Hook"), crowbar = Play.Item<Entity>(root, "Crowbar"), wheel = Play.Item<Entity>(root, "Wheel"), key = Play.Item<Entity>(root, "Key");
            // The wheel and key start hidden, and the barrel's _wheelObject and the chain's
            // _keyTransform refer to them.
            wheel.gameObject.SetActive(false); key.gameObject.SetActive(false);
            var barrel = Play.Part<Level121Barrel>(root, "Barrel");
            Set(barrel, "_crowbarEntity", crowbar, "_holeRenderer", Pic(root, "Broken"), "_barrelTransform", barrel.transform, "_wheelObject", wheel.gameObject);
            Set(hook.gameObject.AddComponent<Level121Hook>(), "_barrelCollider", barrel.gameObject.AddComponent<BoxCollider2D>());
            Set(crowbar.gameObject.AddComponent<Level121Crowbar>(), "_wheelCollider", wheel.GetComponent<Collider2D>());
            var hole = Play.Part<Level121Hole>(root, "Hole");
            Set(hole, "_holeClosedRenderer", Pic(root, "Closed"), "_holeOpenedRenderer", Pic(root, "Opened"));
            Set(wheel.gameObject.AddComponent<Level121Wheel>(), "_barrelTransform", barrel.transform, "_holeCollider", hole.gameObject.AddComponent<BoxCollider2D>());
            var chain = Play.Part<Level121Chain>(root, "Chain");
            Set(chain, "_hookEntity", hook, "_hookRenderer", Pic(root, "ChainHook"), "_chainFloorRenderer", Pic(root, "ChainFloor"),
                "_chainLinkedRenderer", Pic(root, "ChainLinked"), "_keyTransform", key.transform, "_holeController", hole);
            var axle = Play.Part<Level121WheelController>(root, "Axle");
            Set(axle, "_wheelEntity", wheel, "_wheelRenderer", Pic(root, "AxleWheel"), "_wheelTransform", axle.transform, "_chainController", chain);
            // No script of the level opens the room: the key goes into a lock of the kind other levels use.
            var doorLock = Pic(root, "Lock").gameObject.AddComponent<Level058Lock>();
            // The lock needs a collider to receive the tap.
            doorLock.gameObject.AddComponent<BoxCollider2D>();
            // The lock accepts only the key entity and reports to this level's controller.
            doorLock.requiredEntity = key; doorLock.controller = root.GetComponent<LevelController>();
        });
        // Hook and crowbar go to cells 0 and 1; the wheel and then the key take the cells freed.
        foreach (var step in new[] { "Hook", "Crowbar", "1", "Barrel", "Wheel", "Hole", "0", "Chain", "Chain", "1", "Axle", "Axle", "Key", "0", "Lock" })
        {
            // Single-digit steps select that inventory cell, so only cells 0 to 9 can be named.
            // Other steps are object paths that get tapped.
            if (char.IsDigit(step[0])) Play.Select(step[0] - '0'); else Play.Tap(Play.In(step));
            // 1.6 seconds per step leaves time between each input and the next one.
            Play.Frames(1.6f);
        }
        Play.Frames(1.5f);
        Opened(120);
    }

    [Fact]
    public void Level122_FollowsTheLinksFromCellToCell()
    {
        Play.Start();
        Play.Level(121, root =>
        {
            var game = Play.Part<Level122Minigame>(root, "Minigame");
            Set(game, "_controller", root.GetComponent<LevelController>());
            // Cells are laid out one unit apart along x, at (i, 0).
            var cells = Enumerable.Range(0, 4).Select(i => Pic(game.gameObject, "Cell" + i, i, 0).gameObject.AddComponent<Level122Cell>()).ToArray();
            // Links form the cycle 0→1→2→3→0. Tapping 0 then 2 breaks the chain, and 0, 1, 2, 3
            // follows it.
            for (int i = 0; i < 4; i++) Set(cells[i], "_link", cells[(i + 1) % 4], "_minigame", game);
        });
        // A cell that does not follow the lit one puts all out.
        foreach (var i in new[] { 0, 2, 0, 1, 2, 3 }) { Play.Tap(Play.In("Minigame/Cell" + i)); Play.Frames(0.6f); }
        Play.Frames(3f);
        Opened(121);
    }

    [Fact]
    public void Level123_TracesEveryWireOnce()
    {
        Play.Start();
        Play.Level(122, root =>
        {
            var game = Play.Part<Level123Minigame>(root, "Minigame");
            // The collider on the minigame itself makes the whole 4×4 area take taps.
            game.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
            Set(game, "_controller", root.GetComponent<LevelController>(),
                "_chipTransform", Pic(game.gameObject, "Chip").transform);
            // The points are 0 at (0,0), 1 at (1,0), 2 at (1,1) and 3 at (-1,0).
            var p = new[] { (0, 0), (1, 0), (1, 1), (-1, 0) }.Select((xy, i) => Pic(game.gameObject, "Point" + i, xy.Item1, xy.Item2).transform).ToArray();
            foreach (var point in p) point.gameObject.AddComponent<CircleCollider2D>().radius = 0.3f;
            // Each row lists one point's neighbours, and every wire appears in both endpoints'
            // lists.
            var links = new[] { new[] { 1, 2, 3 }, new[] { 0, 2 }, new[] { 1, 0 }, new[] { 0 } };
            Set(game, "_points", Items(typeof(Level123Minigame), "Point", links.Select((l, i) => new object[] { "_transform", p[i], "_linkedTransformsCollection", l.Select(j => p[j]).ToList() }).ToArray()));
            var wires = new[] { (0, 1), (1, 2), (2, 0), (0, 3) };
            // Lamp names come from the tuple's ToString, such as "Lamp(0, 1)".
            Set(game, "_lights", Items(typeof(Level123Minigame), "Light", wires.Select(w => new object[] { "_srcTransform", p[w.Item1], "_dstTransform", p[w.Item2], "_lampRenderer", Pic(game.gameObject, "Lamp" + w) }).ToArray()));
        });
        // The first try ends at the last lamp too soon and starts over.
        foreach (var i in new[] { 3, -1, 1, 2, 0, 3 })
        {
            // -1 taps nothing and only waits a second. Walking from Point0, the run 1, 2, 0, 3
            // uses wires 0-1, 1-2, 2-0 and 0-3 each once.
            if (i >= 0) Play.Tap(Play.In("Minigame/Point" + i));
            Play.Frames(1f);
        }
        Play.Frames(3f);
        Opened(122);
    }

    [Fact]
    public void Level124_TurnsAndSlidesTheBlockIntoPlace()
    {
        Play.Start();
        Play.Level(123, root =>
        {
            var screen = Play.Part<Level124Screen>(root, "Screen");
            screen.gameObject.AddComponent<BoxCollider2D>();
            // The block starts at (-1, -1) under the screen.
            Set(screen, "_blockTransform", Play.Part(screen.gameObject, "Block", -1, -1).transform,
                "_horizontalBorder", new Vector4(-1, 1.085f, -1, -1), "_verticalBorder", new Vector4(1.085f, 1.085f, 0.101f, -1),
                "_topPartTransform", Play.Part(root, "Top").transform, "_bottomPartTransform", Play.Part(root, "Bottom").transform,
                "_rotateButtonRenderer", Pic(root, "RotateButton"), "_checkButtonRenderer", Pic(root, "CheckButton"),
                "_controller", root.GetComponent<LevelController>());
        });
        var screen = Play.In("Screen");
        // SendMessage calls the named method on the screen's components, standing in for the
        // rotate button.
        screen.SendMessage("RotateBlock");
        Play.Frames(0.5f);
        // The two swipes differ in direction and hold time: 2.5 seconds to the right, then 1.5
        // seconds up.
        Swipe(screen, Vector3.right, 2.5f);
        screen.SendMessage("RotateBlock");
        Play.Frames(0.5f);
        Swipe(screen, Vector3.up, 1.5f);
        // Check is called only after both rotations and both swipes.
        screen.SendMessage("Check");
        Play.Frames(3.5f);
        Opened(123);
    }

    [Fact]
    public void Level125_SwipesEachBallToItsWall()
    {
        Play.Start();
        Play.Level(124, root =>
        {
            var game = Play.Part<Level125Minigame>(root, "Minigame");
            game.gameObject.AddComponent<BoxCollider2D>();
            Set(game, "_controller", root.GetComponent<LevelController>());
            foreach (var (name, x, y) in new[] { ("Top", 0, 2), ("Bottom", 0, -2), ("Right", 2, 0), ("Left", -2, 0), ("PlugRight", 2, 0), ("PlugLeft", -2, 0) })
            {
                var wall = Play.Part(game.gameObject, name, x, y);
                wall.layer = LayerMask.NameToLayer("Walls");
                // Walls at x = 0 (Top and Bottom) are wide and flat. All others, plugs included,
                // are tall and thin.
                wall.AddComponent<BoxCollider2D>().size = x == 0 ? new Vector2(4.4f, 0.2f) : new Vector2(0.2f, 4.4f);
                // The plugs start inactive and sit in the same place as Right and Left.
                wall.SetActive(!name.StartsWith("Plug"));
            }
            // Both balls start inactive.
            Set(game, "_balls", Enumerable.Range(0, 2).Select(i => { var b = Pic(game.gameObject, "Ball" + i).gameObject; b.SetActive(false); return b.transform; }).ToList());
            // The two cells are named Right and Left, and each one holds its matching plug wall.
            Set(game, "_cells", Items(typeof(Level125Minigame), "Cell", new object[] { "_name", "Right", "_wall", game.transform.Find("PlugRight").gameObject }, new object[] { "_name", "Left", "_wall", game.transform.Find("PlugLeft").gameObject }));
        });
        var minigame = Play.In("Minigame");
        // Each swipe releases at once, and one second passes before the next.
        foreach (var dir in new[] { Vector3.up, Vector3.right, Vector3.left }) { Swipe(minigame, dir, 0); Play.Frames(1f); }
        Play.Frames(3f);
        // Only level 124's own state is checked here, not the next level's, unlike Opened.
        Assert.Equal(2, Play.State(124));
    }
}
