// The level select, its preview clip, the time reset and the level's leaderboard.
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using Xunit;

/// <summary>
/// Each test drives the game through Harness command strings: "frames n" advances n frames, "tap",
/// "key" and "unkey" press keys, and "show" returns the visible UI as "path: text" lines for the
/// asserts to search.
/// </summary>
public class LevelSelectTests
{
    // Reached level 3: level 1 done in 12.34 s, level 2 skipped. Then the level select, with the
    // level button selected.
    private static Harness AtLevelSelect(SystemLanguage language = SystemLanguage.English)
    {
        // GameRunning is set in setup, before the scene starts, so the first two frames already
        // land on the main menu.
        Harness h = new Harness(language: language, setup: () => Globals.GameRunning = true);
        h.Run("frames 2");
        // The times are written in the first run and read back after the restart, so the level
        // select is built only from saved data.
        SaveCode sc = Harness.Get<SaveCode>("Code");
        sc.SaveLevelTime(1, 12.34f);
        sc.SkipLevel(2);
        h.Restart(setup: () => Globals.GameRunning = true);
        // Each input is followed by a few frames so the menu can react before the next command;
        // the level select opens from the main menu button.
        h.Run("frames 2", "point Code/Menu/Buttons/Button-LevelSelect", "frames 1", "tap Return", "frames 2",
            "tap DownArrow", "frames 2");
        return h;
    }

    /// <summary>
    /// Returns the preview's clip name, or "stopped", so a test compares a plain string and reads
    /// clip only while the player is playing.
    /// </summary>
    private static string Clip()
    {
        VideoPlayer vp = Harness.Get<VideoPlayer>("VideoImage");
        return vp.isPlaying ? vp.clip.name : "stopped";
    }

    [Fact]
    public void LevelsStepWithTimeNameAndClipAndTheChosenOneLoadsInCampaignMode()
    {
        using (Harness h = AtLevelSelect())
        {
            string s = h.Run("show");
            // The info line is "shown/reached | time", with the saved 12.34f printed to two
            // decimals and an "s" suffix.
            Assert.Contains("LevelSelect/Text_LevelInfo: 1/3 | 12.34s", s);
            Assert.Contains("LevelSelect/Buttons/Button-Level/Text: First Steps", s);
            Assert.Equal("Lvl01", Clip());

            s = h.Run("tap RightArrow", "frames 2", "show");
            // A skipped level shows a note where the time would be, and its own preview clip
            // plays.
            Assert.Contains("LevelSelect/Text_LevelInfo: 2/3 | (level skipped)", s);
            Assert.Contains("Button-Level/Text: The Meadow", s);
            Assert.Equal("Lvl02", Clip());

            // Mode and player are set to other values first, so the asserts below show that
            // loading from the level select resets both.
            Globals.CurrentMode = Mode.MP;
            Globals.Player = 2;
            // RightArrow steps to level 3 and DownArrow moves to the play row; the 150 frames
            // leave time for the fade and the scene load, and the build index equals the level
            // number.
            h.Run("tap RightArrow", "frames 2", "tap DownArrow", "frames 2", "tap Return", "frames 150");
            Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(Mode.SP, Globals.CurrentMode);
            Assert.Equal(0, Globals.Player);
        }
    }

    // The pad's A is also More: on the level row it only steps, on the row below it loads the
    // level shown.
    [Fact]
    public void PadAStepsOnTheLevelRowAndLoadsTheLevelShownFromThePlayRow()
    {
        using (Harness h = AtLevelSelect())
        {
            // A pad press takes two commands: "pad Action1" presses and "pad Action1 0" releases.
            string s = h.Run("pad Action1", "frames 1", "pad Action1 0", "frames 2", "show");
            Assert.Contains("Text_LevelInfo: 2/3", s);
            Assert.DoesNotContain("changing scene", s);

            // From the play row the same press loads level 2, the level shown after the step
            // above.
            s = h.Run("tap DownArrow", "frames 2", "pad Action1", "frames 1", "pad Action1 0", "frames 150");
            Assert.Contains("changing scene to 2", s);
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        }
    }

    [Fact]
    public void SteppingWrapsAroundBothWays()
    {
        using (Harness h = AtLevelSelect())
        {
            // LeftArrow from level 1 wraps to the last reached level; "-" is the time of a reached
            // level that has no saved time.
            Assert.Contains("Text_LevelInfo: 3/3 | -", h.Run("tap LeftArrow", "frames 2", "show"));
            Assert.Contains("Button-Level/Text: The Pier", h.Run("show"));
            // RightArrow from level 3 wraps back to level 1.
            Assert.Contains("Text_LevelInfo: 1/3 |", h.Run("tap RightArrow", "frames 2", "show"));
        }
    }

    [Theory]
    [InlineData(SystemLanguage.Swedish, "2/3 | (nivå skippad)", "Ängen")]
    [InlineData(SystemLanguage.ChineseSimplified, "2/3 | （已跳过关卡）", "草地")]
    [InlineData(SystemLanguage.French, "2/3 | (niveau ignoré)", "La prairie")]
    public void SkippedLevelAndNameFollowTheLanguage(SystemLanguage language, string info, string name)
    {
        // Only the language changes; the step to level 2 and the saved skip are the same as in the
        // English test.
        using (Harness h = AtLevelSelect(language))
        {
            string s = h.Run("tap RightArrow", "frames 2", "show");
            Assert.Contains("Text_LevelInfo: " + info, s);
            Assert.Contains("Button-Level/Text: " + name, s);
        }
    }

    // Ctrl+Shift+X: a timed level goes back to no time ("-", not completed for the skip rules);
    // a skipped level is left as it is.
    [Fact]
    public void CtrlShiftXResetsATimeButNotASkip()
    {
        using (Harness h = AtLevelSelect())
        {
            // Both modifiers are held only around the X tap and released afterwards, so later
            // inputs are not read as part of the shortcut.
            string[] reset = { "key LeftControl", "key LeftShift", "tap X", "frames 2", "unkey LeftControl", "unkey LeftShift" };
            h.Run(reset);
            Assert.Contains("Text_LevelInfo: 1/3 | -", h.Run("show"));
            SaveCode sc = Harness.Get<SaveCode>("Code");
            sc.Load(1);
            // The reset stores 1000 as the best time, and the info line shows that value as "-".
            Assert.Equal(1000f, sc.bestfinaltime);

            h.Run("tap RightArrow", "frames 2");
            // On a skipped level the shortcut logs no "Reset time".
            Assert.DoesNotContain("Reset time", h.Run(reset));
            Assert.Contains("Text_LevelInfo: 2/3 | (level skipped)", h.Run("show"));
            // The skip count still reads the single skip made in setup.
            Assert.Equal(1, sc.levelskipcount);
        }
    }

    // The Steam account keeps what a run set: in the next run the start achievement is already
    // achieved, and level select's board for level 2 holds the won time.
    [Fact]
    public void ABoardScoreAndAnAchievementAreThereInTheNextRun()
    {
        // The run starts in level 2 with the leaderboards option on, so finishing uploads a score.
        using (Harness h = new Harness(2, setup: () => PlayerPrefs.SetInt("Options_Leaderboards", 1)))
        {
            // Five frames of intro, Space to start, 130 frames to get past the countdown, and then
            // the torso touches the finish line.
            h.Run("frames 5", "tap Space", "frames 130", "touch Guy-Torso FinishLine", "frames 5");
            Assert.Contains("achievement ach_started achieved already: False", h.Log);
            // The restart starts a new game run while the Steam account data stays, so the
            // achievement now reads as already achieved.
            h.Restart(2);
            h.Run("frames 5");
            Assert.Contains("achievement ach_started achieved already: True", h.Log);

            h.Restart(setup: () => Globals.GameRunning = true);
            // Open the level select, move to the level row, step to level 2, go down twice to the
            // leaderboard button and open it.
            string s = h.Run("frames 2", "point Code/Menu/Buttons/Button-LevelSelect", "frames 1", "tap Return", "frames 2",
                "tap DownArrow", "frames 2", "tap RightArrow", "frames 2", "tap DownArrow", "frames 2", "tap DownArrow",
                "frames 2", "tap Return", "frames 2", "show");
            // The time is matched with \d+ because it depends on how long the run took.
            Assert.Matches(@"LeaderboardsCanvas/SteamLeaderboard: 1\. LocalPlayer \d+", s);
        }
    }

    [Fact]
    public void LeaderboardShowsTheLevelsBoardAndTheSortTogglesTopAndAroundMe()
    {
        using (Harness h = AtLevelSelect())
        {
            // Twelve players score 1000 to 12000 on level 3's board; the board names begin with a
            // space.
            for (int i = 1; i <= 12; i++)
            {
                SteamLeaderboards.UploadScore(" The Pier", new CSteamID((ulong)i), "P" + i, i * 1000);
            }
            // At 11500 the local player ranks 12th, between P11 and P12, which makes 13 entries.
            SteamLeaderboards.UploadScore(" The Pier", SteamUser.GetSteamID(), "LocalPlayer", 11500);
            // A score on another level's board, which must not appear on level 3's board.
            SteamLeaderboards.UploadScore(" The Meadow", new CSteamID(99), "Other", 1);

            // LeftArrow wraps from level 1 to level 3, and two DownArrows reach the leaderboard
            // button.
            string s = h.Run("tap LeftArrow", "frames 2", "tap DownArrow", "frames 2", "tap DownArrow", "frames 2",
                "tap Return", "frames 2", "show");
            Assert.Contains("LeaderboardsCanvas/SteamLeaderboard: 1. P1 1000 | 2. P2 2000", s);
            // The top sort lists ranks 1 to 10, so the local player at rank 12 is left out, and
            // the level select is hidden while the board is open.
            Assert.Contains("10. P10 10000", s);
            Assert.DoesNotContain("LocalPlayer", s);
            Assert.Contains("btn_Leaderboards/Top: Top scores", s);
            Assert.DoesNotContain("LevelSelect/", s);

            // The button below the board toggles the sort.
            s = h.Run("tap DownArrow", "frames 2", "tap Return", "frames 2", "show");
            Assert.Contains("SteamLeaderboard: 8. P8 8000", s);
            // Around me lists ranks 8 to 13: four above the local player at 12, and the one below,
            // which is the last entry.
            Assert.Contains("12. LocalPlayer 11500 | 13. P12 12000", s);
            Assert.DoesNotContain("7. P7", s);
            Assert.Contains("btn_Leaderboards/AroundMe: Around me", s);
            Assert.DoesNotContain("Top scores", s);
            // The chosen sort is stored in PlayerPrefs as 2.
            Assert.Equal(2, PlayerPrefs.GetInt("LeaderboardSort"));

            // Back to the level select; the board opens again in the kept sort.
            h.Run("tap Escape", "frames 2");
            // Return on the still-selected leaderboard button opens the board again.
            s = h.Run("tap Return", "frames 2", "show");
            Assert.Contains("Around me", s);
            Assert.Contains("12. LocalPlayer", s);
        }
    }
}
