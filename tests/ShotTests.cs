/*
 * Wave 1 is played on map 1 with one creature of chosen health and armour, and the tests watch
 * gems and shots hurt it. The creature is hit either by a real tower or by a shot that is sent a
 * collision directly. The last test checks what a kill pays and that clearing the final wave wins
 * the map.
 */
using UnityEngine;
using Xunit;

/// <summary>A gem shoots creatures; a creature dies and pays.</summary>
public class ShotTests : MapGame
{
    [Fact]
    public void AGemShotHurtsACreatureByItsDamageLessArmourFreezesItAndShowsTheNumber()
    {
        // Saved before PlayFirstWave relaunches, so the launched game loads OPT_MOBD and shows
        // damage numbers over the creature.
        PlayerPrefsX.SetBool("OPT_MOBD", true);
        PlayerPrefs.Save();
        PlayFirstWave(20, 4, setup: "drop B_btower Buildable");
        var gem = Get<GEM>("GEM(Clone)");
        bool flew = false;
        // flew is OR-ed on every frame, so a GemS seen only briefly still counts.
        Assert.True(Until(() => { flew |= GameObject.Find("GemS(Clone)"); return Mob && Mob.HEALTH < 20; }, 500));
        Assert.True(flew);
        // The shot's whole damage over the ceiling of the root of the armour (2); blue adds no bonus (GradE_freqMX).
        float damage = (int)gem.GradE_dmg / 2f + gem.GradE_freqMX;
        Assert.Equal(20 - damage, Mob.HEALTH, 3);
        Assert.True(Mob.Freeze < 0.9f);
        Assert.Equal(damage.ToString("F0"), Mob.transform.Find("GUIhC(Clone)").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void ARedGemsSplashHurtsTheCreatureItLandsOn()
    {
        // Colours 1 0 0 give a red gem, which has splash; 1000 health keeps the creature alive
        // through the hits.
        PlayFirstWave(1000, 1, colours: "1 0 0", setup: "drop B_btower Buildable");
        Assert.True(Get<GEM>("GEM(Clone)").GradE_spla > 0);
        Assert.True(Until(() => Mob, 100));
        var mob = Mob;
        Assert.True(Until(() => mob && mob.HEALTH < 1000, 500));
    }

    [Fact]
    public void AParkedEnergyShotHurtsOnlyOnceThoughCreaturesKeepTouchingIt()
    {
        PlayFirstWave(1000, 1);
        Assert.True(Until(() => Mob, 100));
        // The shot is made by hand at the creature, with 100 damage and an energy increase, so no
        // tower is needed.
        var shot = ((GameObject)Object.Instantiate(Resources.Load("GemS", typeof(GameObject)), Mob.transform.position, Quaternion.identity)).GetComponent<GEMPARTICLE>();
        (shot.GEMdmg, shot.GradE_enerinc, shot.target) = (100, 1f, Mob.gameObject);
        var touch = new object[] { new Collision { gameObject = Mob.gameObject } };
        Engine.Send(shot, "OnCollisionEnter", touch);
        Do("frames 2");
        float health = Mob.HEALTH;
        Assert.True(health < 1000);
        // A second touch by the same creature must leave health unchanged.
        Engine.Send(shot, "OnCollisionEnter", touch);
        Do("frames 2");
        Assert.Equal(health, Mob.HEALTH);
    }

    [Fact]
    public void AKilledCreaturePaysItsValueAndTheLastWaveClearedWinsTheMap()
    {
        // One wave of a single creature with 1 health, so one hit kills it and clearing it ends
        // the map.
        PlayFirstWave(1, 1, waves: 1, setup: "drop B_btower Buildable");
        int earned = Earned;
        Assert.True(Until(() => Mob, 100));
        int value = 0;
        // Value is read on each frame while the creature lives, since it can't be read once the
        // creature is destroyed.
        Assert.True(Until(() => { if (Mob) value = Mob.Value; return !Mob; }, 300));
        Assert.Equal(earned + value, Earned);
        Assert.Equal(1, Server.SCORES_MOB);
        Assert.Equal(0, Server.COUNTX);
        Assert.Equal(500, Server.OIL);
        Assert.True(Until(() => Server.WON == 1, 300));
        Assert.True(GameObject.Find("GUIv(Clone)"));
    }
}
