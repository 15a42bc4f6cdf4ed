// A campaign level played from the intro to the next level, with its rules, and
// the level flythrough.
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CampaignTests
{
    /// <summary>
    /// Found anew through Harness.Get on each use, so it reads whichever level is loaded now, and
    /// it fails the test when no active LevelStuff object exists.
    /// </summary>
    private static CurrentLevel CL { get { return Harness.Get<CurrentLevel>("LevelStuff"); } }

    /// <summary>
    /// The save component on the same object; the tests write progress through it directly
    /// (SkipLevel, SaveLevelTime, SaveCurrentLevel) and reread it with Load.
    /// </summary>
    private static SaveCode Save { get { return Harness.Get<SaveCode>("LevelStuff"); } }

    /// <summary>
    /// Build index of the active scene; the asserts treat it as the level number, e.g. a win on
    /// level 2 leads to 3.
    /// </summary>
    private static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }

    // From the intro (or the start line) to Playing: the start input, then the 1.5 s countdown.
    private const string Start = "tap Space";
    private const string Countdown = "frames 80";

    /// <summary>
    /// Plays level 2 from the intro to the next level: a death gives GAME OVER with no skips used,
    /// R retries, and a finish shows both attempts. The total of 1.52 is this attempt's 1.00 plus
    /// the lost attempt's 0.52. The new item is then offered, N closes it, and Return loads level
    /// 3.
    /// </summary>
    [Fact]
    public void IntroStartLoseRetryWinWearTheItemAndGoOn()
    {
        // Each Harness boots into its own new temp data folder, deleted on Dispose, so no save or
        // PlayerPrefs carry over between tests.
        using (Harness h = new Harness(2))
        {
            h.Run("frames 5");
            // The yaw is sampled 5 frames apart before any input, so a changed value shows that
            // the intro camera turns by itself.
            float spin = Harness.Get<Transform>("CamPivot").eulerAngles.y;
            string s = h.Run("frames 5", "show");
            Assert.NotEqual(spin, Harness.Get<Transform>("CamPivot").eulerAngles.y);
            Assert.Contains("Canvas/Text_Message: The Meadow", s);
            Assert.Contains("btn_Start/Text: Start (Space)", s);

            // 25 frames of play, then a torso contact with the object named Death ends the
            // attempt.
            s = h.Run(Start, Countdown, "frames 25", "touch Guy-Torso Death", "frames 2", "show");
            Assert.Contains("Canvas/Text_Message: GAME OVER", s);
            Assert.Contains("btn_Retry/Text: Retry", s);
            // Losing offers a level skip, counted against a limit of three.
            Assert.Contains("btn_Skip/Text_Levelskips: Used Level Skips: 0/3", s);

            // R retries. The second run lasts 47 frames past the countdown, which the result below
            // reports as 1.00 s.
            h.Run("tap R", "frames 1", Countdown, "frames 47", "touch Guy-Torso FinishLine", "frames 1");
            s = h.Run("show");
            Assert.Contains("Canvas/Text_Message: WELL DONE!", s);
            Assert.Contains("Text_Result: You completed the level in: | 1.00 Seconds | 2 Attempts  | 1.52 Total Seconds", s);

            // The new-item panel comes only after the result screen, hence the 110-frame wait.
            s = h.Run("frames 110", "show");
            Assert.Contains("NewItem/Text_NewItemName: Bowler Hat", s);
            h.Run("tap N", "frames 2");
            Assert.DoesNotContain("NewItem", h.Run("show"));
            s = h.Run("tap Return", "frames 2");
            Assert.Contains("changing scene to 3", s);

            // After the load, clothes[104] is set and charHat[0] is 4: hats are numbered from 100,
            // so the won Bowler Hat is both unlocked and worn. Both currentLevel and bestlevel
            // move to 3.
            h.Run("frames 60");
            Assert.Equal(3, Scene);
            Assert.Equal(1, Save.clothes[104]);
            Assert.Equal(4, Save.charHat[0]);
            Assert.Equal(3, Save.currentLevel);
            Assert.Equal(3, Save.bestlevel);
        }
    }

    /// <summary>
    /// Death and Water touching the torso, or a crate hitting it, end the attempt. A crate hitting
    /// the left foot leaves the state at Playing.
    /// </summary>
    [Theory]
    [InlineData("touch Guy-Torso Death", State.Lost)]
    [InlineData("touch Guy-Torso Water", State.Lost)]
    [InlineData("hit Guy-Torso Crate", State.Lost)]
    [InlineData("hit Foot-L Crate", State.Playing)]
    public void AHitOrDeathOrWaterLosesButAFootStepDoesNot(string contact, State after)
    {
        using (Harness h = new Harness(2))
        {
            // The contact comes right after the countdown; 2 frames let the new state reach
            // Globals.CurrentState.
            h.Run(Start, Countdown, contact, "frames 2");
            Assert.Equal(after, Globals.CurrentState);
        }
    }

    [Fact]
    public void KeysMouseAndPadSwingTheStiltsAndInvertFlipsThem()
    {
        using (Harness h = new Harness(2))
        {
            h.Run(Start, Countdown);
            // Read once: no scene loads in this test, so the same StiltCode serves throughout.
            StiltCode sc = CL.SC;

            // A lifts the left stilt and the mouse swings it; inverted, the same input swings back.
            h.Run("key A", "mouse 0 1", "frames 1");
            // A sets the left lift target to 1, and mouse y 1 gives only the left stilt a negative
            // x spin; the right one gets exactly 0.
            Assert.Equal(1f, sc.L_LiftTarget);
            Assert.True(Spin(sc.Stilt_L) < 0);
            Assert.Equal(0f, Spin(sc.Stilt_R));
            // The option is read while playing: set mid-run, it turns the same mouse input into a
            // positive spin.
            PlayerPrefs.SetInt("Options_Inv", 1);
            h.Run("mouse 0 1", "frames 1", "unkey A");
            Assert.True(Spin(sc.Stilt_L) > 0);

            // W and S push the stilts whose foot is on something.
            h.Run("hit Foot-R Crate", "key W", "frames 1", "unkey W");
            Assert.Equal(0f, Spin(sc.Stilt_L));
            Assert.True(Spin(sc.Stilt_R) < 0);
            h.Run("key S", "frames 1", "unkey S");
            Assert.True(Spin(sc.Stilt_R) > 0);

            // The pad: triggers lift, the sticks swing.
            PlayerPrefs.SetInt("Options_Inv", 0);
            h.Run("pad RightTrigger", "pad RightStickY", "frames 2");
            Assert.True(Globals.IsGamepad);
            Assert.Equal(1f, sc.R_LiftTarget);
            Assert.True(Spin(sc.Stilt_R) < 0);
        }
    }

    // The x angular velocity the frames gave the stilt, then zero again.
    private static float Spin(Rigidbody stilt)
    {
        // Zeroing after each read keeps the next check from seeing spin left over from earlier
        // frames.
        float x = stilt.angularVelocity.x;
        stilt.angularVelocity = Vector3.zero;
        return x;
    }

    [Fact]
    public void EscapePausesAndMutesCtrlGHidesTheUiDebugShowsTheBox()
    {
        // Setup runs after boot and before the scene loads, so both options are in place when
        // level 2 starts. The debug option adds the "gui:" box.
        using (Harness h = new Harness(2, setup: () =>
        {
            PlayerPrefs.SetInt("Options_Volume", 10);
            PlayerPrefs.SetInt("Options_Debug", 1);
        }))
        {
            // The timer is sampled once paused and must be unchanged 20 frames later: time scale
            // 0, master volume -80.
            h.Run(Start, Countdown, "frames 10", "tap Escape", "frames 1");
            float time = (float)CL.timer;
            string s = h.Run("frames 20", "show");
            Assert.Equal(time, (float)CL.timer);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(-80f, Volume());
            // The resume button takes selection, so keys or the pad can work the pause menu at
            // once.
            Assert.Contains("selected: PauseMenu/Buttons/btn_Resume", s);
            Assert.Contains("gui: Current state: Playing", s);

            // Resuming restores time scale 1; with Options_Volume at 10, the mixer goes back to 0.
            h.Run("tap Escape", "frames 2");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(0f, Volume());

            // Ctrl+G written as one list split on '|'. It toggles, so the first run hides
            // Text_Time and the second brings it back.
            const string CtrlG = "key LeftControl|tap G|frames 2|unkey LeftControl|frames 1|show";
            Assert.DoesNotContain("Text_Time", h.Run(CtrlG.Split('|')));
            Assert.Contains("Text_Time", h.Run(CtrlG.Split('|')));
        }
    }

    // With the UI option off (HideAll every frame), a result screen plays its sound once.
    [Theory]
    [InlineData(Mode.SP, "Death", "Audio_GameOver")]
    [InlineData(Mode.Iron, "Death", "IF_Audio_fail")]
    [InlineData(Mode.Iron, "FinishLine", "IF_Audio_continue")]
    public void WithTheUiOffAResultSoundPlaysOnce(Mode mode, string end, string sound)
    {
        // The mode and the UI option are set before level 2 loads; end names the contact, Death to
        // lose or FinishLine to win.
        using (Harness h = new Harness(2, setup: () =>
        {
            Globals.CurrentMode = mode;
            PlayerPrefs.SetInt("Options_UI", 0);
        }))
        {
            h.Run(Start, Countdown, "frames 25", "touch Guy-Torso " + end, "frames 1");
            AudioSource a = Harness.Get<AudioSource>(sound);
            // Polls up to 150 frames for the sound to begin. Then, 60 frames later, it must have
            // stopped, so it was started once and not again each frame.
            for (int i = 0; i < 150 && !a.isPlaying; i++)
            {
                h.Run("frames 1");
            }
            Assert.True(a.isPlaying);
            h.Run("frames 60");
            Assert.False(a.isPlaying);
        }
    }

    // A retry after a win does not add the won attempt's time to the total a second time.
    [Fact]
    public void ARetryAfterAWinCountsItsTimeOnce()
    {
        using (Harness h = new Harness(2))
        {
            // totalseconds is read right after the win; after R the level is back at Startline
            // with the same total.
            h.Run(Start, Countdown, "frames 25", "touch Guy-Torso FinishLine", "frames 1");
            float total = CL.totalseconds;
            h.Run("tap R", "frames 2");
            Assert.Equal(State.Startline, Globals.CurrentState);
            Assert.Equal(total, CL.totalseconds);
        }
    }

    /// <summary>
    /// Reads the mixer's MasterVol, the value pausing sets to -80 and resuming puts back.
    /// </summary>
    private static float Volume()
    {
        float v;
        Prefabs.Mixer.GetFloat("MasterVol", out v);
        return v;
    }

    /// <summary>
    /// Attempt counts are worked out: the start is attempt 1 and each retry adds one.
    /// </summary>
    [Fact]
    public void AchievementsAt25And50AttemptsOnStartAndOnWinAreSetOnce()
    {
        using (Harness h = new Harness(2))
        {
            string s = h.Run("frames 5", Start, "frames 2");
            Assert.True(Achieved("ach_started"));
            // Exactly one log line names it, so it is set once and not on every frame.
            Assert.Single(s.Split('\n'), l => l.Contains("achievement ach_started"));

            string[] retry = { "tap R", "frames 2" };
            // 1 + 23 retries = 24 attempts, one short of ach_embarrassed; the next retry, the 25th
            // attempt, sets it.
            h.Run(Enumerable.Repeat(retry, 23).SelectMany(c => c).ToArray());
            Assert.Equal(24, CL.attempts);
            Assert.False(Achieved("ach_embarrassed"));
            h.Run(retry);
            Assert.True(Achieved("ach_embarrassed"));
            // 24 more retries make 49 attempts, without ach_tiltfella; the 50th sets it.
            h.Run(Enumerable.Repeat(retry, 24).SelectMany(c => c).ToArray());
            Assert.False(Achieved("ach_tiltfella"));
            h.Run(retry);
            Assert.True(Achieved("ach_tiltfella"));

            // A new boot on level 1 with the same data folder; a win there sets ach_firststeps.
            h.Restart(1);
            h.Run(Countdown, "touch Guy-Torso FinishLine", "frames 1");
            Assert.True(Achieved("ach_firststeps"));
        }
    }

    /// <summary>
    /// Asks Steam's user stats for the achievement's unlocked flag.
    /// </summary>
    private static bool Achieved(string id)
    {
        bool done;
        SteamUserStats.GetAchievement(id, out done);
        return done;
    }

    /// <summary>
    /// A 1-second win on level 3 is uploaded as 1000, its time in milliseconds, and is the board's
    /// only entry. L switches the board from top to around-the-player and stores LeaderboardSort 2.
    /// </summary>
    [Fact]
    public void ABetterWinUploadsMillisecondsAndShowsTheBoardWhichLSorts()
    {
        using (Harness h = new Harness(3, setup: () => PlayerPrefs.SetInt("Options_Leaderboards", 1)))
        {
            string s = h.Run(Start, Countdown, "frames 49", "touch Guy-Torso FinishLine", "frames 110", "show");
            Assert.Contains("Canvas/SteamLeaderboard: 1. LocalPlayer 1000", s);
            Assert.Contains("btn_Leaderboards/Text_SortTop", s);

            s = h.Run("tap L", "frames 1", "show");
            Assert.Contains("btn_Leaderboards/Text_SortAround", s);
            Assert.Equal(2, PlayerPrefs.GetInt("LeaderboardSort"));
        }
    }

    // A slower win neither saves its time nor uploads it (the board shown stays empty).
    [Theory]
    [InlineData(5f, 1f, "1. LocalPlayer 1000")]
    [InlineData(0.5f, 0.5f, "No scores")]
    public void TheBestTimeIsSavedAndUploadedOnlyWhenFaster(float best, float saved, string board)
    {
        using (Harness h = new Harness(3, setup: () => PlayerPrefs.SetInt("Options_Leaderboards", 1)))
        {
            h.Run("frames 1");
            Save.SaveLevelTime(3, best);
            string s = h.Run(Start, Countdown, "frames 49", "touch Guy-Torso FinishLine", "frames 110", "show");
            Assert.Contains("Canvas/SteamLeaderboard: " + board, s);
            // Load rereads the stored level, so bestfinaltime shows what was written and not just
            // the in-memory value.
            Save.Load(3);
            Assert.Equal(saved, Save.bestfinaltime);
        }
    }

    [Fact]
    public void AWinNeverMovesCurrentLevelOrLevelReachedBack()
    {
        using (Harness h = new Harness(2))
        {
            // Progress is set to 6 while on level 2. A win there would point to 3, yet both
            // currentLevel and bestlevel must stay 6.
            h.Run(Start, "frames 1");
            Save.SaveCurrentLevel(6);
            h.Run(Countdown, "touch Guy-Torso FinishLine", "frames 1");
            Save.Load(2);
            Assert.Equal(6, Save.currentLevel);
            Assert.Equal(6, Save.bestlevel);
        }
    }

    // Level 5 lost with some levels skipped before (and it maybe completed): what the skip offer
    // shows, and where holding N for over a second leads, with the skips then counted.
    [Theory]
    [InlineData(new[] { 2, 3 }, false, "Text_Levelskips: Used Level Skips: 2/3", 6, 3)]
    [InlineData(new[] { 2, 3, 4 }, false, "btn_SkipNotice/Text: No level skips left (3/3)", 5, 3)]
    [InlineData(new[] { 2, 3, 4 }, true, "Text_AlreadyCompleted: Level already completed", 6, 3)]
    [InlineData(new[] { 2, 3, 5 }, false, "Text_AlreadySkipped: Level already skipped", 6, 3)]
    public void HoldingNSkipsAtMostThreeLevelsACompletedOneFree(int[] skipped, bool completed, string shown, int next, int skips)
    {
        using (Harness h = new Harness(5))
        {
            h.Run("frames 1");
            // SkipLevel marks each given level as skipped in the save.
            foreach (int level in skipped)
            {
                Save.SkipLevel(level);
            }
            // A stored time on level 5 makes it count as completed.
            if (completed)
            {
                Save.SaveLevelTime(5, 9f);
            }
            string s = h.Run(Start, Countdown, "touch Guy-Torso Death", "frames 2", "show");
            Assert.Contains(shown, s);

            // N held 60 frames, then 60 more for the load. Rows traced: with 2 and 3 skipped, the
            // offer shows 2/3 and the hold goes to 6 with 3 counted. With 2, 3 and 4 skipped, no
            // skip is left and the game stays on 5. If level 5 is completed, or was itself
            // skipped, it goes to 6 and the count stays 3.
            h.Run("key N", "frames 60", "unkey N", "frames 60");
            Assert.Equal(next, Scene);
            Assert.Equal(skips, Save.levelskipcount);
            // No log line may begin with an exception report.
            Assert.DoesNotMatch("(?m)^Exception: ", h.Log);
        }
    }

    // With the UI off the skip button is hidden, and holding N still skips.
    [Fact]
    public void WithTheUiOffHoldingNStillSkips()
    {
        using (Harness h = new Harness(5, setup: () => PlayerPrefs.SetInt("Options_UI", 0)))
        {
            h.Run(Start, Countdown, "touch Guy-Torso Death", "frames 2", "key N", "frames 60", "unkey N", "frames 60");
            Assert.Equal(6, Scene);
        }
    }

    [Fact]
    public void RightAltLInTheMenuFliesThroughLevelsWithNoFella()
    {
        // Starts on the main menu, where Right Alt+L opens the level flythrough.
        using (Harness h = new Harness(Game.MainMenu))
        {
            h.Run("frames 2", "key RightAlt", "tap L", "frames 2", "unkey RightAlt", "frames 60");
            Assert.Equal(2, Scene);
            Assert.Equal(Mode.LevelCam, Globals.CurrentMode);
            Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));

            // The flythrough stays on a level for more than 990 frames but no more than 1060, then
            // loads the next, still without a player object.
            h.Run("frames 990");
            Assert.Equal(2, Scene);
            h.Run("frames 70");
            Assert.Equal(3, Scene);
            Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
        }
    }
}
