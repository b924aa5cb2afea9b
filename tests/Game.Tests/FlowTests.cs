using UnityEngine;
using Xunit;

public class FlowTests
{
    [Fact]
    public void Inventory_ItemsFlyIntoCellsAndCombine()
    {
        Play.Start();
        Play.Level(0, root =>
        {
            var spray = Play.Item<Entity>(root, "Spray", 1, 1);
            var sponge = Play.Item<Entity>(root, "Sponge", -1, 1);
            var wet = Play.Item<Entity>(root, "WetSponge", 0, 3);
            spray.combineWith = sponge;
            spray.combineResult = wet;
        });
        Play.Tap(Play.In("Spray"));
        Play.Tap(Play.In("Sponge"));
        Play.Frames(1);
        var cell0 = Play.Find("Cell0").GetComponent<Cell>();
        Assert.Equal("Spray", cell0.GetEntity().name);
        Assert.Equal("Sponge", Play.Find("Cell1").GetComponent<Cell>().GetEntity().name);
        Play.Select(0);
        Assert.True(cell0.GetToggle().isOn);
        Play.Select(1);
        Play.Frames(1);
        Assert.Equal("WetSponge", cell0.GetEntity().name);
        Assert.True(Play.Find("Cell1").GetComponent<Cell>().isEmpty());
    }
}
