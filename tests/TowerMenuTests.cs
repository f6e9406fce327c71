/*
 * A tower is built and its gem sold, which leaves it empty. The menu buttons then move the tower,
 * buy a gem for 50 energy, buy again for nothing while the tower is marked taken, and finally sell
 * the tower.
 */
using UnityEngine;
using Xunit;

/// <summary>The menu of an own tower that has no gem: move, buy a gem, sell.</summary>
public class TowerMenuTests : Game
{
    [Fact]
    public void AnEmptyTowerIsMovedGetsABoughtGemAndIsSold()
    {
        GemDragTests.PausedMap(oil: 500);
        // Dropping the gem on B_gSell sells it, so the tower is empty and its menu offers B_gBuy.
        Do("drop B_btower Buildable", "frames 5", "drop GEM(Clone) B_gSell(Clone)", "frames 10", "click A_HolyTowerS(Clone)");
        var tower = Get<HolyTower>("A_HolyTowerS(Clone)");
        Assert.True(tower.transform.Find("B_gSell(Clone)") && tower.transform.Find("B_gMove(Clone)") && tower.transform.Find("B_gBuy(Clone)"));

        Do("drop B_gMove(Clone) Buildable2", "frames 2");
        Assert.InRange(tower.transform.position.x, -2.5f, -1f);
        // After the move the menu buttons are gone and the tower has no children.
        Assert.Equal(0, tower.transform.childCount);

        int energy = Server.clOILe;
        Do("click A_HolyTowerS(Clone)", "click B_gBuy(Clone)", "frames 2");
        Assert.Equal(energy - 50, Server.clOILe);
        Assert.Equal("Combine price is: 100", Get<TextMesh>("gui_texto").text);
        Assert.Same(tower.transform, GameObject.Find("GEM(Clone)").transform.parent);

        Do("drop GEM(Clone) B_gSell(Clone)", "frames 5", "click A_HolyTowerS(Clone)");
        tower.SetUpde(true, 0f); // the tower is taken while its menu is open: buying costs nothing
        energy = Server.clOILe;
        Do("click B_gBuy(Clone)", "frames 2", "click A_HolyTowerS(Clone)");
        Assert.Equal(energy, Server.clOILe);
        Do("click B_gSell(Clone)", "frames 2");
        // Selling pays back 50, and HTowerP falls from the 200 it reached after one tower back to
        // 100.
        Assert.Equal(energy + 50, Server.clOILe);
        Assert.Equal(100, Server.HTowerP);
        Assert.False(GameObject.Find("A_HolyTowerS(Clone)"));
    }
}
