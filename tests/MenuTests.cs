/*
 * One long pass runs from the menu to a played map with the language set to Russian. It checks
 * labels by exact or prefix text while it drags and scrolls panels, chooses gem colours and
 * follows the tutorial after the first tower. It ends by opening the victory panel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu panels and their Russian labels, drag scrolling, the gem colour choice and the tutorial.</summary>
public class MenuTests : Game
{
    static string Text(string name) => Get<TextMesh>(name).text;

    [Fact]
    public void MenusInRussianScrollChooseGemColoursAndTheTutorialFollowsTheFirstTower()
    {
        // Set before hosting, so every panel made afterwards shows its Russian label.
        Server.Lang = "ru";
        Do("send netWorld iStartHost", "frames 10");
        Assert.Equal("Статы", Text("Texto2"));
        Assert.False(GameObject.Find("Camera(Clone)/GUI"));

        float aboutX = GameObject.Find("About").transform.position.x, scrollZ = GameObject.Find("Scroll1").transform.position.z;
        float scrollX = GameObject.Find("Scroll").transform.position.x;
        Do("drop About B_gui3_4", "drop Scroll1 B_gui3_1");
        // The ten Mov1 sends must move Scroll by nine steps of 0.34 in x, as the assert below
        // checks.
        Do(Enumerable.Repeat("send Scroll Mov1", 10).ToArray());
        Assert.True(GameObject.Find("About").transform.position.x > aboutX);
        Assert.True(GameObject.Find("Scroll1").transform.position.z < scrollZ);
        Assert.Equal(scrollX + 9 * 0.34f, GameObject.Find("Scroll").transform.position.x, 3);

        // No script of the game opens LGui or LGui2 (the map buttons of the original did): made here as they would be.
        Object.Instantiate(Resources.Load("LGui"));
        Object.Instantiate(Resources.Load("LGui2"));
        (Server.cAvalR, Server.cAvalG) = (1, 1);
        Do("frames 1", "click Gem1", "click Gem2");
        Assert.StartsWith("Камни", Text("tText"));
        Assert.Equal("Сбросить игру?", Text("txt1"));
        Assert.Equal((0, 1, 5), (Server.cAvalR, Server.cAvalG, Server.gemPoly));

        Do("click Maslyatnya1", "frames 60");
        Assert.Equal("Доступные цвета камней: ", Text("gggz"));
        // Exactly one grade preview must be among the gem panel's direct children.
        Assert.Single(GameObject.Find("GUIShowGems(Clone)").transform.Cast<Transform>(), t => t.name == "GemGradePrev(Clone)");
        Assert.StartsWith("Вытяните башню", Text("Texto1"));
        // The tutorial text changes 50 frames after the first tower, again 350 frames later, and
        // the tutor is gone 700 frames after that.
        Do("drop B_btower Buildable", "frames 50");
        Assert.StartsWith("Отлично", Text("Texto1"));
        Do("frames 350");
        Assert.StartsWith("Можете построить", Text("Texto1"));
        Do("frames 700");
        Assert.False(GameObject.Find("Tutor"));

        // WinV shows the victory panel, which sits 1.08 in front of the camera in z.
        Do("send netWorld WinV 0 2", "frames 2");
        Assert.Equal(Camera.main.transform.position.z - 1.08f, GameObject.Find("GUIv(Clone)").transform.position.z, 3);
    }
}
