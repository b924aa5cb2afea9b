using UnityEngine;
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
}
