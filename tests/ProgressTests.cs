using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The options and statistics panels are opened by the menu map's camera menu (job 2); here a main
/// camera with AlignTscr, named "Menu", stands in for it, and `send Menu CreatGui6` opens a panel.</summary>
public abstract class MenuGame : Game
{
    protected static void Menu()
    {
        var menu = new GameObject("Menu") { tag = "MainCamera" };
        menu.transform.position = new Vector3(0f, 0f, 4f);
        menu.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        menu.AddComponent<Camera>();
        menu.AddComponent<AlignTscr>();
    }
}

public class ProgressTests : MenuGame
{
    [Fact]
    public void OptionsAndProgressAreKeptAcrossARestart()
    {
        Do("send netWorld iStartHost", "frames 2", "send netWorld SeeUpgr True", "send netWorld SeeTri True", "send netWorld ECreaTri 3 1");
        Menu();
        Do("send Menu CreatGui6", "frames 4", "click Slider", "type Bob");
        Assert.True(Server.MusVolume < 0.01f);
        Assert.Equal("Bob", Server.PNAME);
        PlayerPrefs.SetString("Lang", "ru");
        Host.Quit();

        Host.Launch(folder);
        Do("send netWorld iStartHost", "frames 2");
        Assert.Equal(("Bob", "ru", true, true), (Server.PNAME, Server.Lang, Server.seeUpgr, Server.seeTri));
        Assert.True(Server.MusVolume < 0.01f);
        Assert.True((float)((UnityScript.Lang.Array)Server.partSlotsArray[1])[0] > 0f);
        Menu();
        Do("send Menu CreatGui6", "frames 4");
        Assert.Equal("Музыка", Get<TextMesh>("Texto5").text);
        Assert.True(GameObject.Find("MuSlider").transform.localScale.x < 0.01f);
    }
}

public class AchievementTests : MenuGame
{
    [Fact]
    public void TilesShowWhatIsDoneAndAClickShowsTheText()
    {
        Server.ArrArchiev[3] = 1;
        Menu();
        Do("send Menu CreatGui4", "frames 4", "click achievPart3");
        Assert.Equal(40, GameObject.Find("achievRoot").transform.childCount);
        Assert.Equal((Color.white, Color.black), (Get<Renderer>("achievPart3").material.color, Get<Renderer>("achievPart4").material.color));
        Assert.Equal("Destroy Cabin of Kondr on level 4 [+15 poly]", Get<TextMesh>("AchText").text);
    }
}
