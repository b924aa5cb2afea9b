using System;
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
    // Sets a field as the prefab does, private [SerializeField] ones included.
    static void Set(object o, string name, object value)
    {
        for (var t = o.GetType(); t != null; t = t.BaseType)
            if (t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo f) { f.SetValue(o, value); return; }
        throw new MissingFieldException(name);
    }

    static SpriteRenderer Pic(GameObject parent, string name, float x = 0, float y = 0)
    {
        var r = Play.Part<SpriteRenderer>(parent, name, x, y);
        r.sprite = new Sprite(name);
        return r;
    }

    static void Opened(int id)
    {
        Assert.Equal(2, Play.State(id));
        Assert.Equal(1, Play.State(id + 1));
    }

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
            foreach (var (cell, i) in c.cells.Select((x, i) => (x, i))) { cell.controller = c; cell.linkedCell = c.cells[i ^ 1]; }
        });
        foreach (var i in new[] { 0, 2, 0, 1, 3, 2 }) { Play.Tap(Play.In("Cell" + i)); Play.Frames(0.6f); }
        Play.Frames(2.5f);
        Opened(117);
    }
    [Fact]
    public void Level119_DragsTheMirrorIntoTheRay()
    {
        Play.Start();
        Play.Level(118, root =>
        {
            var field = Play.Part<Level119Field>(root, "Field");
            Set(field, "controller", root.GetComponent<LevelController>());
            var cells = new[] { 1f, 2f }.Select(y => Play.Part<Level119Cell>(field.gameObject, "Cell" + y, 1, -y)).ToArray();
            for (int i = 0; i < 2; i++) Set(Play.Part<Level119Point>(field.gameObject, "Point" + i), "_rayRenderer", Pic(field.gameObject, "Ray" + i));
            var target = Pic(field.gameObject, "Target", 2, 0).gameObject.AddComponent<Level119Target>();
            target.gameObject.AddComponent<CircleCollider2D>().radius = 0.2f;
            target.gameObject.layer = LayerMask.NameToLayer("Targets");
            var mirror = Play.Part(cells[1].gameObject, "Mirror");
            mirror.layer = LayerMask.NameToLayer("Mirrors");
            mirror.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.1f);
            var drag = mirror.AddComponent<Level119Mirror>();
            drag.dragTarget = mirror.transform; drag.dragDirection = Level120Drag.Direction.Both;
            drag.verticalLimits = drag.horizontalLimits = new Vector2(-5, 5);
            Set(drag, "_parentCell", cells[1]); Set(drag, "_field", field); Set(cells[1], "_mirror", drag);
            Set(field, "_mirrors", new System.Collections.Generic.List<Level119Mirror> { drag });
        });
        Play.Drag(Play.In("Field/Cell2/Mirror"), Play.In("Field/Cell1").transform.position);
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
                var block = Play.Part<Level120Block>(field.gameObject, "Block" + b.Item1, 0.51f * (b.Item1 % 6) - 1.326f, 0.51f * (b.Item1 / 6) - 1.377f);
                block.cellID = b.Item1; block.size = 2; block.dragDirection = b.Item2; block.field = field; block.dragTarget = block.transform;
                return block;
            }).ToArray();
            field.goldenBlock = field.blocks[0];
            field.blocksColliders = field.blocks.Select(b => (Collider2D)b.gameObject.AddComponent<BoxCollider2D>()).ToArray();
        });
        Play.Drag(Play.In("Field/Block21"), Play.In("Field/Block21").transform.position + new Vector3(0, -1.02f));
        Play.Frames(0.5f);
        Play.Drag(Play.In("Field/Block18"), Play.In("Field/Block18").transform.position + new Vector3(2.04f, 0));
        Play.Frames(4f);
        Opened(119);
    }
}
