/*
 * Buys, inspects and sells each of the four extra buildings on a paused map. The save first holds
 * one of each, which the map shows as ExtraOil 1, ExtraBase 1 and ExtraArmor 0.72. Each purchase
 * must cost the building's price, record four times that price in its HTowerP field, show the
 * owner and type, and set the oil and base bonuses. Selling must refund the price, remove the
 * building and restore the bonuses.
 */
using UnityEngine;
using Xunit;

/// <summary>The four extra buildings: bought, inspected, sold.</summary>
public class ExtraBuildingTests : Game
{
    [Fact]
    public void EachBuildingIsPaidGivesItsBonusShowsItsOwnerAndIsSoldBack()
    {
        for (int n = 1; n <= 4; n++) PlayerPrefs.SetInt("UGemU" + n, 1); // the save holds one of each, as the shop leaves it
        GemDragTests.PausedMap();
        Assert.Equal((1, 1, 0.72f), (Server.ExtraOil, Server.ExtraBase, Server.ExtraArmor));
        var buildings = new[] {
            ("E_sunr", "Sun receiver", 800, (2, 1), (1, 1)), ("E_mill", "Repair Mill", 800, (1, 5), (1, 1)),
            ("E_tower", "Tech monument", 800, (1, 1), (1, 1)), ("E_barrel", "Barrel", 100, (1, 1), (1, 1)) };
        for (int n = 1; n <= 4; n++)
        {
            var (name, type, price, oilAndBase, afterSale) = buildings[n - 1];
            int energy = Server.clOILe;
            float armor = Server.ExtraArmor;
            Do($"drop B_bU{n} Buildable", "frames 2", $"click {name}(Clone)");
            Assert.Equal(energy - price, Server.clOILe);
            // For example, the Sun receiver costs 800, so HTowerP1 must read 3200; index 0 is
            // padding so that n indexes directly.
            Assert.Equal(price * 4, new[] { 0, Server.HTowerP1, Server.HTowerP2, Server.HTowerP3, Server.HTowerP4 }[n]);
            Assert.Equal("Owner: Anonymous\n" + type + "\n", Get<TextMesh>("gui_texto").text);
            Assert.Equal(oilAndBase, (Server.ExtraOil, Server.ExtraBase));
            // Only the Tech monument (n = 3) changes armour: buying it doubles ExtraArmor.
            Assert.Equal(n == 3 ? armor * 2 : armor, Server.ExtraArmor);

            Do(n == 4 ? "click B_gSell2(Clone)" : "click B_gSell(Clone)");
            Assert.Equal(energy + price, Server.clOILe);
            Assert.False(GameObject.Find(name + "(Clone)"));
            Assert.Equal(afterSale, (Server.ExtraOil, Server.ExtraBase));
            if (n == 3) Assert.Equal(armor, Server.ExtraArmor); // half of the doubled armour is withdrawn
            // The Barrel is sold with its own button, and its sale leaves a GemSplash dealing 1000
            // damage.
            if (n == 4) Assert.Equal(1000f, Get<GemSplash>("GemSplash(Clone)").GEMdmg);
            Do("frames 20");
        }
    }
}
