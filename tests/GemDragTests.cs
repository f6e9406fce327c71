/*
 * Tests dragging gems onto buttons, gems, towers, empty build spots, the Exploser and the base.
 * Each test opens map 1 through PausedMap and builds towers by dropping B_btower on Buildable
 * spots. Energy is read only after pausing, so the differences checked come from the drops alone.
 */
using UnityEngine;
using Xunit;

/// <summary>A gem dragged and dropped on a button, a gem, a tower, the Exploser or the base.</summary>
public class GemDragTests : Game
{
    // Opens map 1 with the given gem colours and much energy, then pauses the game so that no income comes in
    // while energy is counted.
    internal static void PausedMap(string colours = "0 0 1", int oil = 5000)
    {
        // Five waves, and oil defaults to 5000 so no purchase in these tests runs short.
        OpenMap(oil, 5, colours);
        Do("send netWorld setPause True");
    }

    /// <summary>
    /// Found by name, so with several gems on the map this is whichever GEM(Clone) GameObject.Find
    /// returns first.
    /// </summary>
    static GEM Gem => Get<GEM>("GEM(Clone)");

    [Fact]
    public void AGemIsUpgradedGetsItsTypeUpCyclesItsPriorityAndIsSold()
    {
        PausedMap();
        Do("drop B_btower Buildable", "frames 5");
        int energy = Server.clOILe;
        // Two upgrades raise the gem to grade 3 with HGemC 400; B_gUpC5 then turns it into type 2
        // at grade 1 with HGemC 800.
        Do("drop GEM(Clone) B_gUpC(Clone)", "drop GEM(Clone) B_gUpC2(Clone)");
        Assert.Equal((3, 1, 400), (Gem.GradE, Gem.gemType, Gem.HGemC));
        Do("drop GEM(Clone) B_gUpC5(Clone)");
        Assert.Equal((1, 2, 800), (Gem.GradE, Gem.gemType, Gem.HGemC));
        // The three upgrades cost 700 in all.
        Assert.Equal(energy - 700, Server.clOILe);

        // Two drops on the same tower cycle the targeting priority to "Least"; dropping on the
        // tower's own build button puts the gem back 1.25 above its tower on z.
        Do("drop GEM(Clone) A_HolyTower", "drop GEM(Clone) A_HolyTower", "drop GEM(Clone) B_btower");
        Assert.Equal("Least", Gem.PrioR);
        Assert.Equal(Gem.sHitHT.transform.position + new Vector3(0, 0, 1.25f), Gem.transform.position);

        Do("drop GEM(Clone) B_gSell(Clone)", "frames 2");
        // The sale refunds 750, so energy ends 50 above where it stood before the 700 of upgrades.
        Assert.Equal(energy + 50, Server.clOILe);
        Assert.False(GameObject.Find("GEM(Clone)"));
        Assert.False(Get<HolyTower>("A_HolyTowerS(Clone)").GradEp);
        Assert.False(GameObject.Find("GemCircle(Clone)")); // each press's ring goes with the gem's buttons
    }

    [Fact]
    public void GemsAreSwappedMergedMovedAndSacrificed()
    {
        PausedMap("0 1 1");
        Do("drop B_btower Buildable", "frames 5", "drop B_btower Buildable2", "frames 5");
        var towers = GameObject.FindGameObjectsWithTag("HolyTower");
        GEM green = Gem, blue = GameObject.FindGameObjectsWithTag("GeM")[1].GetComponent<GEM>();
        // B_gUpC4 swaps the two gems: green now points at the second tower, and blue is parented
        // to the first.
        Do("drop GEM(Clone) B_gUpC4(Clone)");
        Assert.Same(towers[1], green.sHitHT);
        Assert.Same(towers[0].transform, blue.transform.parent);

        int energy = Server.clOILe;
        // Dropping green on the other tower's gem merges them. Blue is destroyed, and green
        // becomes grade 2 with colour (0,1,1), HGemC 200 and no poison, at a cost of 100.
        Do("drop GEM(Clone) A_HolyTowerS(Clone)", "frames 1");
        Assert.False(blue);
        Assert.Equal((2, new Vector3(0, 1, 1), 200, 0f), (green.GradE, green.GradEColorC, green.HGemC, green.GradE_poiso));
        Assert.Equal(energy - 100, Server.clOILe);
        Assert.Same(towers[0], green.sHitHT);
        Assert.False(towers[1].GetComponent<HolyTower>().GradEp);

        // A drop on the empty second build spot moves the gem there and clears the first tower's
        // GradEp.
        Do("drop GEM(Clone) Buildable2");
        Assert.Same(towers[1].transform, green.transform.parent);
        Assert.False(towers[0].GetComponent<HolyTower>().GradEp);

        // After 80 frames the sacrificed gem is gone and the Exploser's GradEp is 1.
        Do("drop GEM(Clone) Exploser", "frames 80");
        Assert.False(green);
        Assert.Equal(1, Get<Exploser>("Exploser").GradEp);
        Assert.False(towers[1].GetComponent<HolyTower>().GradEp);
    }

    [Fact]
    public void AGemDroppedOnOneOfAnotherGradeGoesHomeAsItWasAndABlackGemMergedIntoAColourIsNoLongerDark()
    {
        PausedMap("0 0 0");
        Server.cAvalW = 1;
        Do("drop B_btower Buildable", "frames 5", "drop B_btower Buildable2", "frames 5");
        GEM black = Gem;
        Do("drop GEM(Clone) B_gUpC4(Clone)", "drop GEM(Clone) A_HolyTowerS(Clone)", "frames 2", "drop GEM(Clone) Buildable2", "frames 2");
        Assert.True(black.gemPropDark); // two white gems make a dark black one
        (Server.cAvalW, Server.cAvalR) = (0, 1);
        // With only red available, the tower's buy button gives a grade 1 red gem.
        Do("click A_HolyTowerS(Clone)", "click B_gBuy(Clone)", "frames 2");
        GEM red = Get<GEM>("A_HolyTowerS(Clone)/GEM(Clone)");
        int sell = black.GSell;
        // The black gem has another grade, so the drop sends it home with its sell value unchanged
        // and leaves the red gem at grade 1.
        Do("drop GEM(Clone) A_HolyTowerS(Clone)");
        Assert.Equal((sell, 1), (black.GSell, red.GradE));

        // Once upgraded, the red gem merges: it is destroyed and the black gem takes pure red
        // (1,0,0) and is no longer dark.
        Do("drop A_HolyTowerS(Clone)/GEM(Clone) B_gUpC(Clone)", "drop GEM(Clone) A_HolyTowerS(Clone)", "frames 2");
        Assert.False(red);
        Assert.Equal((new Vector3(1, 0, 0), false), (black.GradEColorC, black.gemPropDark));
    }
}
