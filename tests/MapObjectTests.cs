/*
 * The tests open map 1 through MapGame and check the scenery and buildings that act by themselves:
 * a decor stone, a barrel, the accumulator, the base, the saw, the exploser and the traitor maker.
 * They step frames with Do, wait with Until, and read static Server fields for energy, score and
 * outcome. Collisions are pushed in directly with Engine.Send, so no physics movement has to be
 * arranged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The objects on a map.</summary>
public class MapObjectTests : MapGame
{
    [Fact]
    public void ADecorCreatureGetsItsGemAndOnceTargetedIsShotDeadAndPaysExtrapoly()
    {
        OpenMap();
        Do("drop B_btower Buildable", "frames 720");
        var stone = Get<Creature>("D_stone");
        Assert.Same(stone.transform, stone.GeM.transform.parent);
        Assert.Equal("Traitor", stone.GeM.pNAME);

        // Earned subtracts the timed base income, so the difference checked below counts only what
        // the stone's death paid.
        int earned = Earned;
        Do("click D_stone");
        // The click tags the stone En, after which the tower shoots it.
        Assert.Equal("En", stone.tag);
        Assert.True(Until(() => !stone, 300));
        Assert.Equal(earned + 20, Earned);
        Assert.Equal(5, Server.SCORES_EPoly);
        Assert.Contains("Extrapoly: +5", Object.FindObjectsOfType(typeof(TextMesh)).Select(t => ((TextMesh)t).text));
    }

    [Fact]
    public void ABarrelThatHitsAWallExplodes()
    {
        OpenMap();
        var barrel = Get<Creature>("D_barrel");
        // The collision names the stone as what the barrel hit, so the barrel needn't move into
        // it.
        Engine.Send(barrel, "OnCollisionEnter", new object[] { new Collision { gameObject = GameObject.Find("D_stone") } });
        // The barrel's explosion is matched by its 3000 damage and its Barexpl flag.
        Assert.Contains(Object.FindObjectsOfType(typeof(GemSplash)), s => ((GemSplash)s).GEMdmg == 3000f && ((GemSplash)s).Barexpl);
        Do("frames 2");
        Assert.False(barrel);
    }

    [Fact]
    public void TheAccumulatorShowsItsChargeAndAtFullChargeCompletesTheMap()
    {
        OpenMap();
        Do("frames 50");
        Assert.Equal("Energy Charge: 2%", GameObject.Find("T_etower/GUIh(Clone)").GetComponent<TextMesh>().text);
        Do("send netWorld ToClOile 20000");
        // Until checks every ten frames, for up to 300 frames, whether the charge has completed
        // the map.
        Assert.True(Until(() => Server.WON == 1, 300, 10));
        Assert.Equal(Server.WAVEm, Server.WAVE);
        Assert.True(GameObject.Find("GUIv(Clone)"));
    }

    [Fact]
    public void TheBaseTheEnergyVampireTheSawAndTheExploserDoTheirPart()
    {
        // The setup lines send SetS to the Exploser twice before the wave; the last assert shows
        // that the Exploser is gone by the end.
        PlayFirstWave(100, 4, setup: new[] { "send Exploser SetS", "send Exploser SetS" });
        Assert.True(Until(() => Mob, 100));
        Assert.Equal(2, Mob.Value);
        var saw = Get<Saw>("Saw");
        Do("send Saw SpdSent 4", "frames 1");
        // With spd still at 4 and armour 4 (root 2), the expected loss is 4 * 10 / 2 = 20 health.
        float health = Mob.HEALTH, damage = saw.spd * 10 / 2; // over the ceiling of the root of the armour
        Engine.Send(saw, "OnCollisionStay", new object[] { new Collision { gameObject = Mob.gameObject } });
        Assert.Equal(health - damage, Mob.HEALTH, 3);
        Do("frames 5");
        Assert.True(Mob.transform.Find("HealPlane(Clone)").renderer.material.color.a < 1f);
        Assert.True(saw.spd < 4f);

        // The creature must drop to value 1 while still alive; the vampire tower's eValue stays 0
        // until it dies.
        Assert.True(Until(() => !Mob || Mob.Value == 1, 300) && Mob);
        Assert.Equal(0f, Get<BTower>("A_HolyTower").eValue);
        Assert.True(Until(() => !Mob, 300));
        Assert.True(Until(() => Get<BTower>("A_HolyTower").eValue > 0f, 50));
        // The hit base regenerates ExtraBase each half second, on the host too.
        int oil = Server.OIL;
        // oil is read once the base has been hit, so a rise of exactly ExtraBase within 30 frames
        // shows one regeneration step.
        Assert.True(Until(() => Server.OIL == oil + Server.ExtraBase, 30));
        Assert.False(GameObject.Find("Exploser"));
    }

    [Fact]
    public void ATraitorMakerTurnsOneOfTheTowers()
    {
        OpenMap();
        // Late in a game (wave 2000) the maker turns a tower with a chance of one half a second.
        Do("drop B_btower Buildable", "drop B_btower Buildable2", "send netWorld SetUpdTimer 0 2000 60 0 0");
        var towers = GameObject.FindGameObjectsWithTag("HolyTower").Select(t => t.transform.position).ToArray();
        // Two towers let the test show that the traitor replaced one of them and left the other.
        Assert.Equal(2, towers.Length);
        Assert.True(Until(() => GameObject.Find("D_traitortower(Clone)"), 1000, 10));
        Vector3 traitor = GameObject.Find("D_traitortower(Clone)").transform.position;
        Assert.Contains(traitor, towers);
        Assert.NotEqual(traitor, GameObject.FindGameObjectsWithTag("HolyTower").Single().transform.position);
    }
}
