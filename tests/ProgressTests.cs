/*
 * Options are set through menu clicks and netWorld messages, then the game quits and relaunches
 * from the same folder, and the test checks that each value came back. A second class checks the
 * achievement tiles and their text.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The options and statistics panels that the menu map's GUI3 opens.</summary>
public class ProgressTests : Game
{
    [Fact]
    public void OptionsAndProgressAreKeptAcrossARestart()
    {
        // SeeUpgr, SeeTri and ECreaTri set two flags and a part slot value that are checked after
        // the restart.
        Do("send netWorld iStartHost", "frames 2", "send netWorld SeeUpgr True", "send netWorld SeeTri True", "send netWorld ECreaTri 3 1");
        // Slider 1 gives the full volume, 0.94; clicking at half the slider then gives half of
        // that.
        Do("frames 2", "click B_gui3_3", "frames 4", "click Slider 1");
        float full = Server.MusVolume;
        Do("click Slider 0.5", "type Bob");
        float volume = Server.MusVolume;
        Assert.Equal(0.94f, full, 2);
        Assert.Equal(full / 2, volume, 3);
        Assert.Equal(volume, GameObject.Find("MuSlider").transform.localScale.x);
        Assert.Equal("Bob", Server.PNAME);
        // Lang is written straight to PlayerPrefs, so after the relaunch Server.Lang shows that it
        // was loaded from the saved prefs.
        PlayerPrefs.SetString("Lang", "ru");
        Application.Quit();

        Host.Launch(folder);
        Do("send netWorld iStartHost", "frames 2");
        Assert.Equal(("Bob", "ru", true, true), (Server.PNAME, Server.Lang, Server.seeUpgr, Server.seeTri));
        Assert.Equal(volume, Server.MusVolume);
        Assert.True((float)((UnityScript.Lang.Array)Server.partSlotsArray[1])[0] > 0f);
        Do("frames 2", "click B_gui3_3", "frames 4");
        Assert.Equal("Музыка", Get<TextMesh>("Texto5").text);
        Assert.Equal(volume, GameObject.Find("MuSlider").transform.localScale.x);
        // A second click on the same button closes the options panel.
        Do("click B_gui3_3", "frames 1");
        Assert.False(GameObject.Find("GUI6(Clone)"));
    }
}

public class AchievementTests : Game
{
    [Fact]
    public void TilesShowWhatIsDoneAndAClickShowsTheText()
    {
        Do("send netWorld iStartHost", "frames 4");
        // Achievement 3 is marked done before the panel opens, so its tile shows white while tile
        // 4 stays black.
        Server.ArrArchiev[3] = 1;
        Do("click B_gui3_2", "frames 4", "click achievPart3");
        Assert.Equal(40, GameObject.Find("achievRoot").transform.childCount);
        Assert.Equal((Color.white, Color.black), (Get<Renderer>("achievPart3").material.color, Get<Renderer>("achievPart4").material.color));
        Assert.Equal("Destroy Cabin of Kondr on level 4 [+15 poly]", Get<TextMesh>("AchText").text);
        Do("click B_gui3_2", "frames 1");
        Assert.False(GameObject.Find("GUI4(Clone)"));
    }
}
