// The controls.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ControlsTests
{
    /// <summary>
    /// Takes the first "show" line for the slot's Binding label and returns the text after its
    /// first ": " without a trailing carriage return, e.g. "...Button-Leftstilt/Binding: A" gives
    /// "A". First throws if no line matches, which fails the test.
    /// </summary>
    private static string Binding(string show, string slot)
    {
        string line = show.Split('\n').First(l => l.Contains("Controls/Buttons/Button-" + slot + "/Binding:"));
        return line.Substring(line.IndexOf(": ") + 2).TrimEnd('\r');
    }

    [Fact]
    public void RebindSaveLoadResetAndMoveStick()
    {
        using (Harness h = new Harness(setup: OptionsTests.AtMenu))
        {
            OptionsTests.Open(h, 7);
            h.Run("frames 1");
            Assert.Equal("A", Binding(h.Run("show"), "Leftstilt"));
            Assert.Equal("Action4", Binding(h.Run("show"), "RetryPad"));
            // Three Down presses reach the left stilt row. Return puts up "_" while waiting, and K
            // then becomes the binding.
            h.Run(OptionsTests.Taps("DownArrow", 3));
            h.Run("tap Return", "frames 2");
            Assert.Equal("_", Binding(h.Run("show"), "Leftstilt"));
            h.Run("tap K", "frames 10");
            Assert.Equal("K", Binding(h.Run("show"), "Leftstilt"));

            // Row 10 (row 9 is a title): the first toggle picks the right stick.
            h.Run(OptionsTests.Taps("DownArrow", 6));
            h.Run("tap RightArrow", "frames 2");
            Assert.Equal("Right Stick", Binding(h.Run("show"), "Movestick"));
            h.Run("tap LeftArrow", "frames 2");
            Assert.Equal("Left Stick", Binding(h.Run("show"), "Movestick"));

            // Eight Up presses from row 10, passing over the title row, reach row 1, whose Return
            // stores the bindings. In the stored text, K: marks a key and P: a pad input.
            h.Run(OptionsTests.Taps("UpArrow", 8));
            h.Run("tap Return", "frames 2");
            Assert.Contains("Left=K:K,", PlayerPrefs.GetString("Bindings"));

            // After a new start the saved K and Left Stick are back. Two Down presses reach the
            // reset row, whose Return puts the left stilt back to A.
            OptionsTests.NextStart(h);
            OptionsTests.Open(h, 7);
            h.Run("frames 1");
            Assert.Equal("K", Binding(h.Run("show"), "Leftstilt"));
            Assert.Equal("Left Stick", Binding(h.Run("show"), "Movestick"));
            h.Run(OptionsTests.Taps("DownArrow", 2));
            h.Run("tap Return", "frames 2");
            Assert.Equal("A", Binding(h.Run("show"), "Leftstilt"));
        }
    }

    // A hidden row among the bindings takes no slot: every label still lands on its own row.
    [Fact]
    public void AHiddenRowTakesNoSlot()
    {
        using (Harness h = new Harness(setup: OptionsTests.AtMenu))
        {
            // A disabled, Button-tagged object is added as the last child of the panel's first
            // child. Then each row from the sixth on is moved to the end, which leaves the hidden
            // one right after the fifth row, among the bindings.
            GameObject panel = SceneManager.GetActiveScene().GetRootGameObjects().First(g => g.name == "Controls");
            Transform buttons = panel.transform.GetChild(0);
            GameObject hidden = new GameObject("Button-Hidden");
            hidden.tag = "Button";
            hidden.SetActive(false);
            hidden.transform.SetParent(buttons);
            foreach (Transform row in buttons.Cast<Transform>().Skip(5).Where(t => t != hidden.transform).ToList())
            {
                row.SetParent(null);
                row.SetParent(buttons);
            }
            OptionsTests.Open(h, 7);
            h.Run("frames 1");
            string s = h.Run("show");
            Assert.Equal("A", Binding(s, "Leftstilt"));
            Assert.Equal("Action4", Binding(s, "RetryPad"));
            Assert.DoesNotContain("Exception", h.Log);
        }
    }

    // A pad button is a key to the rebind prompt, which closes on it; the pad press counts as
    // gamepad and a key as keyboard.
    [Fact]
    public void APadButtonRebindsAPadSlotAndClosesThePrompt()
    {
        using (Harness h = new Harness(setup: OptionsTests.AtMenu))
        {
            OptionsTests.Open(h, 7);
            // One Up press reaches the RetryPad row, the last slot.
            h.Run("tap UpArrow", "frames 2", "tap Return", "frames 2");
            Assert.Equal("_", Binding(h.Run("show"), "RetryPad"));
            // The bumper is pressed and released. The prompt takes it as the binding and closes,
            // so the K that follows neither rebinds nor reopens anything; it only switches
            // IsGamepad off.
            h.Run("pad LeftBumper", "frames 1", "pad LeftBumper 0", "frames 10");
            Assert.Equal("LeftBumper", Binding(h.Run("show"), "RetryPad"));
            Assert.True(Globals.IsGamepad);
            h.Run("tap K", "frames 2");
            Assert.False(Globals.IsGamepad);
            Assert.Equal("LeftBumper", Binding(h.Run("show"), "RetryPad"));
        }
    }

    [Fact]
    public void EachSlotRebindsItsOwnActionAndBinding()
    {
        string[] slots = { "Leftstilt", "Rightstilt", "Crouch", "Use", "Bail", "Retry", "CrouchPad", "UsePad", "BailPad", "RetryPad" };
        string[] keys = { "E", "F", "G", "H", "I", "J", "K", "L", "M", "O" };
        using (Harness h = new Harness(setup: OptionsTests.AtMenu))
        {
            OptionsTests.Open(h, 7);
            // Two Down presses reach the reset row; then one more per slot. Before CrouchPad it
            // takes two, since the move-stick row sits between Retry and CrouchPad.
            h.Run(OptionsTests.Taps("DownArrow", 2));
            for (int i = 0; i < slots.Length; i++)
            {
                h.Run(OptionsTests.Taps("DownArrow", i == 6 ? 2 : 1));
                h.Run("tap Return", "frames 2", "tap " + keys[i], "frames 10");
            }
            string s = h.Run("show");
            for (int i = 0; i < slots.Length; i++)
            {
                Assert.Equal(keys[i], Binding(s, slots[i]));
            }
            // Twelve Up presses from RetryPad, passing over the title row, reach the save row
            // again.
            h.Run(OptionsTests.Taps("UpArrow", 12));
            h.Run("tap Return", "frames 2");
            // An action's keyboard and pad slots share a line: Crouch=K:G,K:K holds Crouch's G and
            // CrouchPad's K. Left, Right, Forward and Back keep their other defaults.
            Assert.Equal("Left=K:E,P:LeftTrigger\nRight=K:F,P:RightTrigger\nForward=K:W,P:LeftStickUp\n"
                + "Back=K:S,P:LeftStickDown\nCrouch=K:G,K:K\nUse=K:H,K:L\nBail=K:I,K:M\nRetry=K:J,K:O\n",
                PlayerPrefs.GetString("Bindings"));
        }
    }
}
