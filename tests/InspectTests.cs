using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A click on a creature or a gem shows its stats (a building's owner: ExtraBuildingTests).</summary>
public class InspectTests : Game
{
    [Fact]
    public void ACreatureIsMarkedWithItsStatsAndAGemShowsItsStatsAndUpgradeCost()
    {
        GemDragTests.PausedMap();
        Do("drop B_btower Buildable", "frames 5");
        // A creature as the wave spawner makes one: health 10, armour 2, type 1, level 3, value 5, model 0.
        var mob = (GameObject)Network.Instantiate(Resources.Load("V_mob"), new Vector3(0, 2, -0.5f), Quaternion.identity, 0);
        mob.networkView.RPC("STARTE", RPCMode.All, 10f, 2, 1, 0f, 3, 5, 1, 0, 0.5f);
        Do("click V_mob(Clone)");
        Assert.Same(mob.transform, GameObject.Find("Targeter2(Clone)").transform.parent);
        Assert.Equal(mob.GetComponent<V_mob>().TypeStr + " (3)\n<color=red>Health: </color>10\n<color=cyan>Armor: </color>2\n<color=yellow>Value: </color>5",
            Get<TextMesh>("gui_texto").text);
        Assert.StartsWith("Impr. by Triparts: \n+Damage taken: 0%", Get<TextMesh>("gui_texto2b").text);

        Do("click GEM(Clone)");
        Assert.Equal("Damage: 1 (0)\n<color=blue>Slow: </color>0.51\nRange: 1.8 | Delay: 0.72", Get<TextMesh>("gui_texto").text);
        Assert.StartsWith("+Damage: 0%\nRage hit after: 15\n", Get<TextMesh>("gui_texto2b").text);
        Assert.Contains("Upcost is: 100", Object.FindObjectsOfType(typeof(GUIh)).Select(g => ((GUIh)g).GetComponent<TextMesh>().text));
    }
}
