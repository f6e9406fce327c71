/*
 * A tower is dropped on map 1's buildable spot, and the tests check its price, the rise in the
 * tower price and the gem it gets, or the refusal when energy is short.
 */
using UnityEngine;
using Xunit;

/// <summary>Building a gem tower.</summary>
public class TowerTests : Game
{
    [Fact]
    public void ATowerDroppedOnABuildableSpotIsPaidForAndGetsAGem()
    {
        OpenMap();
        Do("click D_stone"); // the stone stands clear of the spot
        int energy = Server.clOILe;
        Do("drop B_btower Buildable", "frames 5");
        var tower = Get<HolyTower>("A_HolyTowerS(Clone)");
        Assert.Equal(energy - 100, Server.clOILe);
        Assert.Equal(200, Server.HTowerP);
        Assert.Equal(3, tower.GeM.GradEColor);
        Assert.Same(tower.transform, GameObject.Find("GEM(Clone)").transform.parent);
    }

    [Fact]
    public void WithTooLittleEnergyNoTowerIsMade()
    {
        // 50 energy is less than the 100 a tower costs, as the first test shows.
        OpenMap(50);
        Do("drop B_btower Buildable", "frames 5");
        Assert.False(GameObject.Find("A_HolyTowerS(Clone)"));
        Assert.StartsWith("Not enough ENERGY", Get<GUI_TEXT>("gui_texto").MessAge);
    }
}
