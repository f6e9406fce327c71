using UnityEngine;
using Xunit;

/// <summary>Fast speed, pause, and the slow motion when a creature nears the base.</summary>
public class SpeedTests : MapGame
{
    [Fact]
    public void TheSpeedButtonTriplesTimeAndPausingStopsTheClock()
    {
        OpenMap(oil: 20);
        Do("click B_bSpd1", "frames 1");
        Assert.Equal(3f, Time.timeScale);
        Do("click B_bSpd1", "frames 1");
        Assert.Equal(1f, Time.timeScale);

        Do("click B_bSpdb1");
        int timer = Server.SPAWNTIMER;
        Do("frames 150");
        Assert.True(Server.gPause);
        Assert.Equal(timer, Server.SPAWNTIMER);
        Do("click B_bSpdb1", "frames 60");
        Assert.True(Server.SPAWNTIMER < timer - 1);

        Do("key Escape", "frames 1");
        Assert.True(Server.gPause);
        Assert.True(GameObject.Find("GUIv(Clone)"));
        Do("key Escape", "frames 1");
        Assert.False(Server.gPause);
        Assert.False(GameObject.Find("GUIv(Clone)"));

        // With little oil left, a creature at the last waypoint but one slows time down, which then ramps back.
        FirstWave(20, 1);
        Do("click B_wave");
        Assert.True(Until(() => Server.setSlow, 300));
        Assert.True(Time.timeScale < 0.1f);
        Assert.True(Until(() => !Server.setSlow, 400));
        Assert.Equal(1f, Time.timeScale);
    }
}
