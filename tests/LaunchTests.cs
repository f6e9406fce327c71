/*
 * A first launch writes the default save, and a quit and relaunch from the same folder keeps a
 * value changed in between.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LaunchTests : Game
{
    [Fact]
    public void FirstLaunchWritesTheDefaultSaveAndASecondKeepsIt()
    {
        Do("frames 5");
        Assert.True(Server.FLaunch || PlayerPrefsX.GetBool("FLaunch", false));
        Assert.Equal(1, PlayerPrefsX.GetIntArray("SMapA")[1]);
        Assert.Equal(21, SlotsArray.Load().length);
        // Changed after the defaults exist, so a relaunch that rewrote them would lose the 7.
        PlayerPrefs.SetInt("SCORES_LEVEL", 7);
        Application.Quit();
        Assert.Contains("Press Y to open-close", File.ReadAllText(Path.Combine(folder, "masslog0")));

        Host.Launch(folder);
        Do("frames 5");
        Assert.Equal(7, PlayerPrefs.GetInt("SCORES_LEVEL"));
    }
}
