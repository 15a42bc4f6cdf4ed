// Start and main menu, menu navigation, new campaign and continue.
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    // Back from a level: MainMenuCode skips the intro and shows the menu at once.
    private static void AtMenu()
    {
        Globals.GameRunning = true;
    }

    private static int Selected(string panel)
    {
        // IndNum is the index of the selected entry in the panel's MenuInteract.
        return Harness.Get<MenuInteract>(panel).IndNum;
    }

    [Fact]
    public void FirstStartShowsIntroStepsThenMenuWhichHidesWhenIdle()
    {
        // With no language passed, none is stored, so the intro starts with the language step.
        using (Harness h = new Harness(language: null))
        {
            string s = h.Run("frames 60", "show");
            Assert.Contains("Intro_Lang/Buttons/Button-Swedish/Text: Svenska", s);
            // Starting the game writes exactly one playerInfo.dat under the harness data folder.
            Assert.Single(Directory.GetFiles(h.DataFolder, "playerInfo.dat", SearchOption.AllDirectories));

            // DownArrow moves to Swedish and Return picks it; from then on the texts are in
            // Swedish.
            s = h.Run("tap DownArrow", "frames 2", "tap Return", "frames 3", "show");
            Assert.Equal(SystemLanguage.Swedish, MultiLanguageManager.GetCurrentLanguage());
            Assert.Contains("Intro_Gamepad/Text_Gamepad: Spelet spelas bäst med en handkontroll.", s);

            s = h.Run("tap Return", "frames 3", "show");
            Assert.Contains("Intro_Update/Text_Update:", s);

            // The last intro step leads to the press-start prompt, and all intro panels are gone.
            h.Run("tap Return", "frames 3");
            s = h.Run("show");
            Assert.Contains("PermanentElements/PressStart: Tryck på valfri tangent", s);
            Assert.DoesNotContain("Intro_", s);

            s = h.Run("tap Space", "frames 30", "show");
            Assert.Contains("Code/Menu/Buttons/Button-NewGame/Text: Nytt spel", s);
            Assert.DoesNotContain("PressStart", s);

            // 1500 frames, about 30 s at 50 frames a second, with no input hides the menu and
            // shows the prompt again.
            s = h.Run("frames 1500", "show");
            Assert.DoesNotContain("Button-NewGame", s);
            Assert.Contains("PressStart", s);

            // Any key brings the menu back; by now the first session is stored as started.
            s = h.Run("tap A", "frames 30", "show");
            Assert.Contains("Button-NewGame", s);
            Assert.Equal(1, PlayerPrefs.GetInt("FirstSessionStarted"));
        }
    }

    [Fact]
    public void ArrowsMoveWithWrapAndRepeatReturnClicksEscapeGoesBack()
    {
        using (Harness h = new Harness(setup: AtMenu))
        {
            h.Run("frames 2", "tap DownArrow", "frames 2");
            Assert.Equal(1, Selected("Menu"));
            // From 1 up to 0, then up again wraps to 8, Credits, the last of nine entries.
            h.Run("tap UpArrow", "frames 2", "tap UpArrow", "frames 2");
            Assert.Equal(8, Selected("Menu"));
            Assert.Contains("selected: Code/Menu/Buttons/Button-Credits", h.Run("show"));
            h.Run("tap DownArrow", "frames 2");
            Assert.Equal(0, Selected("Menu"));

            // Held: one step at once, then repeats after 0.2 s, 0.19 s, 0.18 s ...
            h.Run("key DownArrow", "frames 40", "unkey DownArrow", "frames 1");
            Assert.Equal(4, Selected("Menu"));

            // Two more steps reach index 6, whose Return opens Options and hides the main menu.
            h.Run("tap DownArrow", "frames 2", "tap DownArrow", "frames 2", "tap Return", "frames 3");
            string s = h.Run("show");
            Assert.Contains("Options/Buttons/btnVolume/Value: 7", s);
            Assert.DoesNotContain("Code/Menu", s);

            // Escape returns to the menu with the Options button still selected.
            s = h.Run("tap Escape", "frames 2", "show");
            Assert.Contains("Code/Menu/Buttons/Button-Options", s);
            Assert.DoesNotContain("Options/Buttons", s);

            // The pointer selects, a mouse click clicks; the pad's B goes back.
            h.Run("point Code/Menu/Buttons/Button-Credits", "frames 1", "tap Mouse0", "frames 3");
            Assert.Contains("Credits/Slide1", h.Run("show"));
            // The pad's B leaves Credits, and Credits stays selected at 8.
            h.Run("pad Action2", "frames 1", "pad Action2 0", "frames 2");
            Assert.Equal(8, Selected("Menu"));
        }
    }

    [Fact]
    public void NewGameFadesToBlackThenLoadsLevelOne()
    {
        using (Harness h = new Harness(setup: AtMenu))
        {
            // Index 1 opens the new-game panel, and DownArrow there selects the campaign.
            h.Run("frames 2", "tap DownArrow", "frames 2", "tap Return", "frames 3");
            string s = h.Run("tap DownArrow", "frames 2", "show");
            Assert.Contains("NewGame/DescText: The main campaign.", s);
            Assert.Contains("Button-IronFella/Text: Iron Fella (Locked)", s);

            s = h.Run("tap Return", "frames 2");
            Assert.Contains("changing scene to 1", s);
            Assert.NotNull(GameObject.Find("FadeToBlack(Clone)"));
            // While the fade plays, scene 0 is still the first line of the dump.
            Assert.Equal(0, h.Run("show").IndexOf("scene 0 MainMenu"));

            // 150 frames let the fade finish and level 1 load in campaign mode.
            h.Run("frames 150");
            Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(Mode.SP, Globals.CurrentMode);
        }
    }

    // Each fade to black takes the volume down; the next scene's fade-in brings back the saved one.
    [Fact]
    public void TheVolumeComesBackInLevelOneAndInTheLevelReachedByNext()
    {
        using (Harness h = new Harness(setup: () =>
        {
            AtMenu();
            PlayerPrefs.SetInt("Options_Volume", 5);
        }))
        {
            // Volume 5 is a gain of 0.5, so 20 * log10(0.5) is about -6.02 dB.
            float saved = Mathf.Log10(0.5f) * 20f;
            h.Run("frames 2", "tap DownArrow", "frames 2", "tap Return", "frames 3", "tap DownArrow", "frames 2",
                "tap Return", "frames 52");
            Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Assert.True(OptionsTests.MasterVol() < -79f);
            // Wait, finish the level and give 150 frames for the fade-in; the saved volume is
            // back.
            h.Run("frames 100", "touch Guy-Torso FinishLine", "frames 150");
            Assert.Equal(saved, OptionsTests.MasterVol(), 3);

            // Return after the finish loads level 2, which ends at the saved volume too.
            h.Run("tap Return", "frames 150");
            Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(saved, OptionsTests.MasterVol(), 3);
        }
    }

    [Fact]
    public void ContinueLoadsTheSavedLevel()
    {
        using (Harness h = new Harness(setup: AtMenu))
        {
            h.Run("frames 2");
            // The saved level is written in one run, and the restart reads it back.
            Harness.Get<SaveCode>("Code").SaveCurrentLevel(5);
            h.Restart(setup: AtMenu);
            // Two DownArrows select Continue at index 2.
            h.Run("frames 2", "tap DownArrow", "frames 2", "tap DownArrow", "frames 2", "tap Return", "frames 150");
            Assert.Equal(5, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        }
    }

    [Fact]
    public void IntroStepsAreSkippedWhenStored()
    {
        // Language stored, first session done, same GameVer: straight to "press any key".
        using (Harness h = new Harness(setup: () =>
        {
            PlayerPrefs.SetInt("FirstSessionStarted", 1);
            // GameVer equals the current version, so no update notice shows either.
            PlayerPrefs.SetInt("GameVer", MenuScene.GameVer);
        }))
        {
            string s = h.Run("frames 60", "show");
            Assert.DoesNotContain("Intro_", s);
            Assert.Contains("PermanentElements/PressStart: Press any key", s);
            // Skipping every intro step must not throw.
            Assert.DoesNotContain("Exception", h.Log);
        }
        // A new GameVer: only the update notice.
        using (Harness h = new Harness(setup: () => PlayerPrefs.SetInt("FirstSessionStarted", 1)))
        {
            string s = h.Run("frames 60", "show");
            Assert.Contains("Intro_Update/Text_Update: The game has been updated.", s);
            Assert.DoesNotContain("Intro_Lang", s);
            Assert.DoesNotContain("Intro_Gamepad", s);
        }
    }

    [Fact]
    public void NavigationWrapsBothWaysAndPassesOverTitles()
    {
        using (Harness h = new Harness(setup: AtMenu))
        {
            // Open the new-game panel.
            h.Run("frames 2", "tap DownArrow", "frames 2", "tap Return", "frames 3");
            h.Run("tap DownArrow", "frames 2");
            // DownArrow from 0 lands on 2, passing the title at index 1.
            Assert.Equal(2, Selected("NewGame"));
            h.Run("tap UpArrow", "frames 2");
            Assert.Equal(0, Selected("NewGame"));
            h.Run("tap UpArrow", "frames 2");
            // UpArrow from 0 wraps to the last entry, 4; the next DownArrow wraps back to 0.
            Assert.Equal(4, Selected("NewGame"));
            h.Run("tap DownArrow", "frames 2");
            Assert.Equal(0, Selected("NewGame"));
            // The pad's D-pad wraps the same way as the arrow keys.
            h.Run("pad DPadUp", "frames 1", "pad DPadUp 0", "frames 1");
            Assert.Equal(4, Selected("NewGame"));
        }
    }

    // A wrap keeps the key's direction: its sound, the exit event of the button left, and an
    // untagged last child (a footer) passed over towards the other end.
    [Fact]
    public void AWrapKeepsTheKeysDirectionAndPassesOverAFooter()
    {
        using (Harness h = new Harness(setup: AtMenu))
        {
            // The menu's button container is the first child of the first child of Code; the
            // footer is appended as its last child, with no tag.
            Transform buttons = Harness.Get<SteamCode>("SteamCode").Code.transform.GetChild(0).GetChild(0);
            new GameObject("Footer").transform.SetParent(buttons);
            AudioSource up = Harness.Get<AudioSource>("Audio_Up");
            AudioSource down = Harness.Get<AudioSource>("Audio_Down");
            // UpArrow from 0 passes over the footer to 8 and plays only the up sound.
            h.Run("frames 20", "tap UpArrow", "frames 2");
            Assert.Equal(8, Selected("Menu"));
            Assert.True(up.isPlaying && !down.isPlaying);

            int left = 0;
            // The listener counts exit events from Credits, the button being left.
            Harness.Get<HoverCode>("Code/Menu/Buttons/Button-Credits").UE_HoverExit.AddListener(() => left++);
            // DownArrow from 8 passes over the footer and wraps to 0, playing only the down sound.
            h.Run("frames 15", "tap DownArrow", "frames 2");
            Assert.Equal(0, Selected("Menu"));
            Assert.True(down.isPlaying && !up.isPlaying);
            Assert.Equal(1, left);
            Assert.DoesNotContain("Exception", h.Log);
        }
    }
}
