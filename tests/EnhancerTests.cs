/*
 * Drives the GUI5 enhancer panel with drops and clicks. A part is moved into slot 14, then swapped
 * with the part ECreaTri made in slot 1. That part is melted for one point of SCORES_MONTEMP, and
 * the point is spent upgrading slot 14. The panel edits partSlotsArrayTemp, and only closing it
 * with B_gui3_1 and quitting is checked to carry the result into partSlotsArray on the next
 * launch.
 */
using System.Collections;
using System.Linq;
using Boo.Lang.Runtime;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

/// <summary>Enhancer parts moved, swapped, melted and upgraded in the GUI5 panel, then saved.</summary>
public class EnhancerTests : Game
{
    /// <summary>
    /// A slot is an enumerable of boxed numbers; each is unboxed to a float so whole slots can be
    /// compared, and a first value of 0 is what the test treats as an empty slot.
    /// </summary>
    static float[] Slot(Array slots, int i) => ((IEnumerable)slots[i]).Cast<object>().Select(RuntimeServices.UnboxSingle).ToArray();

    [Fact]
    public void PartsDroppedInThePanelChangeTheBonusesAndAreSavedForTheNextLaunch()
    {
        // The first launch stores one part in slot 0 (damage +6%); ECreaTri makes a second in slot 1.
        Do("send netWorld iStartHost", "frames 10", "send netWorld ECreaTri 1 0", "click B_gui3_1", "frames 5");
        float[] made = Slot(Server.partSlotsArray, 1);
        Assert.True(made[0] > 0);

        Do("drop E_enhancer_part(Clone) E_enhancer_slot14", "frames 1");
        Assert.Equal(1.06f, Server.Impro_dmx, 4);
        Assert.Equal(0f, Slot(Server.partSlotsArrayTemp, 0)[0]);

        Do("drop E_enhancer_slot1/E_enhancer_part(Clone) E_enhancer_slot14/E_enhancer_part(Clone)", "frames 1");
        Assert.Equal(made, Slot(Server.partSlotsArrayTemp, 14));
        // After the swap, slot 1 holds the part that came from slot 0, whose damage bonus 0.06
        // sits at index 4.
        Assert.Equal(0.06f, Slot(Server.partSlotsArrayTemp, 1)[4]);

        Do("drop E_enhancer_slot1/E_enhancer_part(Clone) E_enhancer_btn2", "frames 1");
        Assert.Equal(1, Server.SCORES_MONTEMP);
        Assert.Equal(0f, Slot(Server.partSlotsArrayTemp, 1)[0]);
        Assert.False(GameObject.Find("E_enhancer_slot1/E_enhancer_part(Clone)"));

        Do("drop E_enhancer_slot14/E_enhancer_part(Clone) E_enhancer_btn", "frames 1");
        Assert.Equal(0, Server.SCORES_MONTEMP);
        // The upgrade spends the melted point, so SCORES_MONTEMP goes from 1 back to 0 and slot
        // 14's first value rises by 2 while its second becomes 1.
        Assert.Equal(new[] { made[0] + 2, 1f }, Slot(Server.partSlotsArrayTemp, 14).Take(2));

        Do("click B_gui3_1", "frames 1");
        Assert.False(GameObject.Find("GUI5(Clone)"));
        Do("click B_gui3_4"); // Exit
        Assert.True(Engine.quit);
        // Relaunching in the same folder means these checks read back what the first launch saved
        // there.
        Host.Launch(folder);
        Do("send netWorld iStartHost", "frames 10");
        Assert.Equal(new[] { made[0] + 2, 1f }, Slot(Server.partSlotsArray, 14).Take(2));
        Assert.Equal(0f, Slot(Server.partSlotsArray, 0)[0]);
    }
}
