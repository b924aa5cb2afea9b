using System;
using System.Linq;
using System.Reflection;
using Game.Levels.Level116;
using Game.Levels.Level118;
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
}
