using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using V = Level061Controller.CellValue;

public class Level061to079Tests
{
    static void Opened(int id)
    {
        Play.Frames(2.5f);
        Assert.Equal(2, Play.State(id));
        Assert.Equal(1, Play.State(id + 1));
    }

    static T Sprite<T>(GameObject root, string name, bool collider = false) where T : Component
    {
        var go = Play.Part(root, name);
        go.AddComponent<SpriteRenderer>();
        if (collider) go.AddComponent<BoxCollider2D>();
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    [Fact]
    public void Level061_OpensTheBoxAndMovesTheTokenToTheEndOfTheChain()
    {
        Play.Start();
        Play.Level(60, root =>
        {
            var game = Play.Part<Level061Controller>(root, "Game");
            game.controller = root.GetComponent<LevelController>();
            game.boxClosed = Play.Part(root, "BoxClosed");
            game.boxOpened = Sprite<BoxCollider2D>(root, "BoxOpened", true).gameObject;
            game.boxOpened.SetActive(false);
            game.miniGameFieldTransform = Play.Part(root, "Field").transform;
            Level061Cell last = null;
            foreach (var (value, required) in new[] { (V.POSITIVE, V.NONE), (V.NONE, V.NONE), (V.NONE, V.POSITIVE) })
            {
                var cell = Sprite<Level061Cell>(game.miniGameFieldTransform.gameObject, "Cell" + game.miniGameFieldTransform.childCount, true);
                (cell.controller, cell.currentValue, cell.requiredValue, cell.previousCell) = (game, value, required, last);
                if (last != null) last.nextCell = cell; else game.firstCell = cell;
                last = cell;
            }
        });
        var box = Play.In("Game");
        box.SendMessage("OpenBox");
        box.SendMessage("ShowMiniGame");
        Play.Frames(1.2f);
        Play.Tap(Play.In("Field/Cell0"));
        Play.Tap(Play.In("Field/Cell2"));
        Opened(60);
    }
}
