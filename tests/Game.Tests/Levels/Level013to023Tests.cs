using UnityEngine;
using Xunit;

public class Level013to023Tests
{
    static void Done(int id)
    {
        Play.Frames(2);
        Assert.Equal(2, Play.State(id));
        Assert.Equal(1, Play.State(id + 1));
    }

    [Fact]
    public void Level013_TypeThePasswordOnTheKeypad()
    {
        Play.Start();
        Play.Level(12, root =>
        {
            var safe = Play.Part(root, "Safe");
            safe.AddComponent<BoxCollider2D>();
            var keys = safe.AddComponent<LevelKeyboardController>();
            var level13 = safe.AddComponent<Level013Keyboard>();
            keys.validPassword = "4711";
            keys.onValidPasswordEntered = "OnKeyboardValidPasswordEntered";
            keys.onValidPasswordEnteredComponent = level13;
            level13.levelController = root.GetComponent<LevelController>();
        });
        Play.Tap(Play.In("Safe"));
        foreach (var c in "4711") Play.Tap("Key" + c);
        Done(12);
    }
}
