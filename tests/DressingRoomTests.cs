// The dressing room (ChangeClothes, GetDressed, FellaCamCode, HatCode) and the clothes a
// level's Fella wears.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DressingRoomTests
{
    /// <summary>
    /// Path prefix of the dressing room's slot buttons, each followed by the slot name.
    /// </summary>
    private const string Room = "DressingRoom/Buttons/Button-";

    // From the menu (back from a level), Right Alt+U first when unlockAll, then the dressing room.
    private static Harness Open(bool unlockAll = false, SystemLanguage lang = SystemLanguage.English)
    {
        // Language is set and stored before boot; GameRunning is set before the menu scene loads.
        Harness h = new Harness(language: lang, setup: () => Globals.GameRunning = true);
        h.Run("frames 2");
        if (unlockAll)
        {
            h.Run("key RightAlt", "tap U", "frames 2", "unkey RightAlt");
        }
        // Four Down presses and Return open the dressing room from the menu.
        h.Run("tap DownArrow", "frames 2", "tap DownArrow", "frames 2", "tap DownArrow", "frames 2",
            "tap DownArrow", "frames 2", "tap Return", "frames 3");
        return h;
    }

    // Down to a slot (1 Hat ... 7 Stilts), then left (L) or right (R) presses.
    private static void Step(Harness h, int slot, string presses)
    {
        // slot counts Down presses from the current row, not from the top: Step(h, 0, ...) presses
        // again on the same slot, and Step(h, 2, ...) from Face lands on Shirt.
        for (int i = 0; i < slot; i++)
        {
            h.Run("tap DownArrow", "frames 2");
        }
        foreach (char c in presses)
        {
            h.Run(c == 'L' ? "tap LeftArrow" : "tap RightArrow", "frames 2");
        }
    }

    /// <summary>
    /// Names of the direct children of the found object, i.e. what is mounted there.
    /// </summary>
    private static string[] Worn(string slot)
    {
        return GameObject.Find(slot).transform.Cast<Transform>().Select(t => t.name).ToArray();
    }

    [Fact]
    public void DressingRoomStepsSavesAndDressesTheMenuFella()
    {
        using (Harness h = Open())
        {
            string s = h.Run("show");
            Assert.Contains(Room + "Hat/Text: No Hat", s);
            Assert.Contains(Room + "Hat/Count: 3 / 9", s);
            Assert.Contains(Room + "Neck/Count: 1 / 8", s);
            Assert.Contains(Room + "Stilts/Count: 4 / 8", s);
            // Before any change, the hat slot shows No Hat, 3 of 9 owned, and its bar is 100 wide.
            Assert.Equal(100f, Harness.Get<RectTransform>(Room + "Hat/Bar").sizeDelta.x, 3);

            Step(h, 1, "R");
            s = h.Run("show");
            Assert.Contains(Room + "Hat/Text: Cap", s);
            Assert.Contains("Desc/Text_DescTitle: Cap", s);
            Assert.Contains("Desc/Text_Desc: Worn on the head.", s);
            Assert.Equal((Color)new Color32(240, 235, 216, 255), Harness.Get<Text>(Room + "Hat/Text").color);
            // One Right press from No Hat wears item 1, the Cap, both in the save and on the menu
            // Fella.
            Assert.Equal(1, Harness.Get<SaveCode>("Code").charHat[0]);
            Assert.Equal(new[] { "Cap(Clone)" }, Worn("Code/Fella/Guy-Torso/Hat"));

            // The next hat knocks the cap off: it leaves the Fella, no longer kinematic.
            Step(h, 0, "R");
            h.Run("frames 5");
            GameObject cap = GameObject.Find("Cap(Clone)");
            Assert.Null(cap.transform.parent);
            Assert.False(cap.GetComponent<Rigidbody>().isKinematic);
            Assert.Equal(new[] { "Beanie(Clone)" }, Worn("Code/Fella/Guy-Torso/Hat"));

            // Face: the old one is replaced. Shirt: the arms take its colour. Camera and Fella turn.
            Step(h, 1, "R");
            Step(h, 2, "R");
            h.Run("frames 120");
            Assert.Equal(new[] { "Glasses(Clone)" }, Worn("Code/Fella/Guy-Torso/Face"));
            Assert.Equal(Prefabs.Items("Shirt")[1].GetComponent<ClothingInfo>().Col[0],
                Harness.Get<MeshRenderer>("Code/Fella/Arm-L").material.color);
            Assert.Equal(new Vector3(0f, -101.3f, -4f), GameObject.Find("FellaCam").transform.position);
            Assert.Equal(20f, GameObject.Find("Code/Fella").transform.eulerAngles.y, 2);

            // Two more rows down is Shoes (6), then one to Stilts (7); each is stepped once.
            Step(h, 2, "R");
            Step(h, 1, "R");
            Assert.Equal("Black Shoes", Harness.Get<MeshRenderer>("Code/Fella/Shoe-L").sharedMaterial.name);
            Assert.Equal("Red Stilts", Harness.Get<MeshRenderer>("Code/Fella/Stilt-R").sharedMaterial.name);

            // Saved for the next start.
            h.Restart(setup: () => Globals.GameRunning = true);
            h.Run("frames 2");
            SaveCode sc = Harness.Get<SaveCode>("Code");
            Assert.Equal(new[] { 3, 1, 1, 1, 1 }, new[] { sc.charHat[0], sc.charFace[0], sc.charShirt[0], sc.charShoes[0], sc.charStilts[0] });
        }
    }

    [Theory]
    [InlineData(1, false, "RRR", new[] { 1, 3, 0 })] // hats 100, 101, 103 owned: 102 skipped, wraps to 0
    [InlineData(1, false, "LLL", new[] { 3, 1, 0 })] // from 0 back to the last owned, 102 skipped
    [InlineData(3, false, "RL", new[] { 0, 0 })]     // only 300 owned: stays
    [InlineData(7, true, "LR", new[] { 7, 0 })]      // all stilts owned: wraps at the last item
    public void StepsThroughOwnedItemsOnlyAndWrapsBothWays(int slot, bool unlockAll, string presses, int[] expected)
    {
        using (Harness h = Open(unlockAll))
        {
            Step(h, slot, "");
            ChangeClothes cc = Harness.Get<ChangeClothes>("DressingRoom");
            SaveCode sc = Harness.Get<SaveCode>("Code");
            // Indexed by slot number, so index 0 is an unused null; each press must change the
            // room's ClothesInt and the saved value alike.
            int[][] saved = { null, sc.charHat, sc.charFace, sc.charNeck, sc.charShirt, sc.charPants, sc.charShoes, sc.charStilts };
            for (int i = 0; i < presses.Length; i++)
            {
                Step(h, 0, presses.Substring(i, 1));
                Assert.Equal(expected[i], cc.ClothesInt[slot]);
                Assert.Equal(expected[i], saved[slot][0]);
            }
        }
    }

    [Fact]
    public void WardrobeNameAndDescriptionShowInChineseSimplified()
    {
        using (Harness h = Open(lang: SystemLanguage.ChineseSimplified))
        {
            Assert.Contains(Room + "Hat/Text: 无帽子", h.Run("show"));
            Step(h, 1, "R");
            string s = h.Run("show");
            Assert.Contains(Room + "Hat/Text: 鸭舌帽", s);
            Assert.Contains("Desc/Text_DescTitle: 鸭舌帽", s);
            Assert.Contains("Desc/Text_Desc: 戴在头上。", s);
        }
    }

    [Fact]
    public void QAndETurnTheFellaWhichTurnsByItselfAfterThreeIdleSeconds()
    {
        using (Harness h = Open())
        {
            Transform fella = GameObject.Find("Code/Fella").transform;
            // Slot 4 (Shirt) turns the Fella to 20 degrees once 120 frames pass.
            Step(h, 4, "");
            h.Run("frames 120");
            Assert.Equal(20f, fella.eulerAngles.y, 1);
            // Q held 50 frames turns 140 degrees (20 to 160); E held 25 frames turns 70 back (to
            // 90), the same rate both ways.
            h.Run("key Q", "frames 50", "unkey Q", "frames 1");
            Assert.Equal(160f, fella.eulerAngles.y, 0);
            h.Run("key E", "frames 25", "unkey E", "frames 1");
            Assert.Equal(90f, fella.eulerAngles.y, 0);
            // Idle: still for 3 s, then 20 degrees a second.
            h.Run("frames 145");
            // 145 idle frames leave it at 90. The next 54 add about 20, landing between 109 and
            // 111.
            Assert.Equal(90f, fella.eulerAngles.y, 0);
            h.Run("frames 54");
            Assert.InRange(fella.eulerAngles.y, 109f, 111f);
        }
    }

    [Fact]
    public void LevelFellaWearsTheSavedClothesWithTheStiltExtra()
    {
        using (Harness h = Open(unlockAll: true))
        {
            // Hat one step (Cap), then three rows to Shirt (slot 4) one step, then three rows to
            // Stilts (slot 7) three steps back, with everything unlocked.
            Step(h, 1, "R");
            Step(h, 3, "R");
            Step(h, 3, "LLL");
            // A new boot on level 1 with the same data folder; the level's Fella is dressed from
            // the save.
            h.Restart(1);
            h.Run("frames 5");
            Assert.NotNull(GameObject.Find("Fella(Clone)/Guy-Torso/Guy-Head/Hat/Cap(Clone)"));
            Assert.Equal("Red Shirt", Harness.Get<MeshRenderer>("Fella(Clone)/Guy-Torso/Shirt").sharedMaterial.name);
            Assert.Equal("Flame Stilts", Harness.Get<MeshRenderer>("Fella(Clone)/Stilt-L").sharedMaterial.name);
            // Flame Stilts also bring a flame object under each stilt's extra mount.
            Assert.NotNull(GameObject.Find("Fella(Clone)/Stilt-L/Stilt_Extra (1)/Stilt Flames(Clone)"));
            Assert.NotNull(GameObject.Find("Fella(Clone)/Stilt-R/Stilt_Extra (2)/Stilt Flames(Clone)"));
        }
    }
}
