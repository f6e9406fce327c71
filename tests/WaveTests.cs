using System;
using UnityEngine;
using Xunit;

/// <summary>A game on map 1, for the tests that play on it.</summary>
public abstract class MapGame : Game
{
    // The wave tables are random; this makes wave 1 one plain creature (no acid rain) of the given health and armour, type 3.
    protected static void FirstWave(int health, int armor)
    {
        var s = Server;
        s.ArrWTYPE[1] = 2; s.ArrCount[1] = 1; s.ArrHEALTH[1] = health; s.ArrARMOR[1] = armor; s.ArrType[1] = 3; s.ArrTypeModel[1] = 0;
    }

    // Plays map 1 from the start (and the setup lines) up to the coming of wave 1 (as FirstWave), called by the wave
    // button. A dragonfly flies with a wave 1 time in 79; these tests want the creature alone, so then it plays again.
    protected void PlayFirstWave(int health, int armor, int oil = 500, int waves = 5, string colours = "0 0 1", params string[] setup)
    {
        do
        {
            Host.Launch(folder);
            OpenMap(oil, waves, colours);
            Do(setup);
            FirstWave(health, armor);
            Do("click B_wave");
            Until(() => Server.WAVE == 1, 60);
        } while (GameObject.Find("V_mobDrago(Clone)"));
    }

    // Runs frames, a few at a time, until the condition holds or the frames run out; says whether it holds.
    protected static bool Until(Func<bool> condition, int frames, int step = 1)
    {
        for (int i = 0; i < frames && !condition(); i += step) Do("frames " + step);
        return condition();
    }

    protected static V_mob Mob => GameObject.Find("V_mob(Clone)") ? Get<V_mob>("V_mob(Clone)") : null;

    // Energy less the base income of ExtraOil a second: what kills and purchases changed.
    protected static int Earned => Server.clOILe - Server.TIMER * Server.ExtraOil;
}

/// <summary>Waves, and creatures that walk to the base and hurt it.</summary>
public class WaveTests : MapGame
{
    [Fact]
    public void TheWaveButtonCallsTheNextWaveNowAndTheSpawnTimerCountsDown()
    {
        PlayFirstWave(20, 4);
        Assert.True(Until(() => Mob, 100));
        Assert.Equal(1, Server.WaveCalled);
        Assert.Equal(1, Server.WAVE);
        Assert.Equal(1, Server.COUNTX);
        Assert.Equal(0.004f, Get<B_wave>("B_wave").spd);
        Assert.False(GameObject.Find("B_wave1"));
        Assert.True(GameObject.Find("B_wave2"));
        Assert.Equal(new object[] { 20f, 4, 3, 1, 2 }, new object[] { Mob.HEALTH, Mob.ARMOR, Mob.Type, Mob.Level, Mob.Value });
        Assert.True((GameObject.Find("Vb_spawn").transform.position - Mob.transform.position).magnitude < 0.5f);
        int timer = Server.SPAWNTIMER;
        Do("frames 100");
        Assert.Equal(timer - 2, Server.SPAWNTIMER);
    }

    [Fact]
    public void ACreatureWalksTheWaypointsHitsTheBaseAndTheGameIsLost()
    {
        PlayFirstWave(20, 1, oil: 10);
        Assert.True(Until(() => Mob && Mob.TiD == 1, 300));
        Assert.True(Until(() => !Mob, 1500));
        Assert.Equal(10 + Mathf.CeilToInt(-20 / Server.ExtraArmor), Server.OIL);
        Assert.True(Until(() => Server.WON == 2, 100));
        Assert.True(GameObject.Find("GUIv(Clone)"));
        Assert.False(GameObject.Find("L1(Clone)"));
    }
}
