// Iron Fella (lock, the run, passing over excluded levels, the last level, the
// Iron ending), the final cutscene and the campaign ending.
using System;
using System.Text.RegularExpressions;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class IronTests
{
    private static int Scene
    {
        get { return SceneManager.GetActiveScene().buildIndex; }
    }

    private static LevelInfo Info(int level)
    {
        return ((GameObject)Resources.Load("Levels/" + level, typeof(GameObject))).GetComponent<LevelInfo>();
    }

    // A save made through the game's own SaveCode: the given levels skipped, then a best time on
    // lastWon, which raises levelreached (bestlevel) to lastWon + 1. Leaderboards on, and the
    // menu shown at once as after a level.
    private static Action Save(int lastWon, params int[] skipped)
    {
        return () =>
        {
            Globals.GameRunning = true;
            PlayerPrefs.SetInt("Options_Leaderboards", 1);
            SaveCode sc = new GameObject("Save").AddComponent<SaveCode>();
            sc.Load(lastWon);
            foreach (int s in skipped)
            {
                sc.SkipLevel(s);
            }
            sc.SaveLevelTime(lastWon, 100f);
        };
    }

    // Main menu: New game, then its Iron Fella entry, clicked with Return.
    private static string OpenIronFella(Harness h)
    {
        h.Run("frames 2", "tap DownArrow", "frames 2", "tap Return", "frames 3",
            "tap DownArrow", "frames 2", "tap DownArrow", "frames 2");
        string s = h.Run("show");
        h.Run("tap Return", "frames 100");
        return s;
    }

    // From the intro: start, the countdown, a second of play, then the finish and the result.
    private static void Win(Harness h)
    {
        h.Run("tap Space", "frames 125", "touch Guy-Torso FinishLine", "frames 110");
    }

    // A run begun from the menu goes on at level as if played levels were done (loading a scene
    // as the harness does; walking 25 levels for it would add nothing).
    private static void JumpTo(Harness h, int level, int played)
    {
        Globals.IFlvl = played;
        Engine.LoadNow(level);
        h.Run("frames 5");
    }

    [Theory]
    [InlineData(39, false)]
    [InlineData(40, true)]
    public void IronFellaIsLockedUntilTheCampaignIsDoneThenStartsTheRunAtSceneTwo(int lastWon, bool open)
    {
        using (Harness h = new Harness(setup: Save(lastWon)))
        {
            string s = OpenIronFella(h);
            if (!open)
            {
                Assert.Contains("Button-IronFella/Text: Iron Fella (Locked)", s);
                Assert.Contains("NewGame/DescText: Complete the Single Player Campaign", s);
                Assert.Equal(Game.MainMenu, Scene);
                Assert.Equal(Mode.SP, Globals.CurrentMode);
                return;
            }
            Assert.Contains("Button-IronFella/Text: Iron Fella\n", s.Replace("\r", ""));
            Assert.Contains("NewGame/DescText: 37 levels, 1 life.", s);
            Assert.Equal(2, Scene);
            Assert.Equal(Mode.Iron, Globals.CurrentMode);
            Assert.Equal(1, Globals.IFlvl);
            Assert.Equal(37, Globals.IFlvlcount);
            for (int i = 0; i < 42; i++)
            {
                Assert.Equal(Info(i).IFExclude ? 0 : 1, Globals.IFlvls[i]);
            }
        }
    }

    [Fact]
    public void IronLevelsAddUpTheTimeALossShowsTheFailScreenAndRStartsANewRun()
    {
        using (Harness h = new Harness(setup: Save(40)))
        {
            OpenIronFella(h);
            Win(h);
            SaveCode save = Harness.Get<SaveCode>("LevelStuff");
            float first = save.IF_time;
            Assert.InRange(first, 0.9f, 1.1f);
            string s = h.Run("show");
            Assert.Contains("IronFella/Text_IF_Path: IRON FELLA: ON TO THE NEXT LEVEL", s);
            Assert.Contains("IronFella/Text_IF_Stats: - | 1/37 | " + first, s);

            h.Run("tap Return", "frames 100");
            Assert.Equal(3, Scene);
            Assert.Equal(2, Globals.IFlvl);
            s = h.Run("tap Space", "frames 125", "show");
            // The shown total is the first level's time plus this one's, a frame behind.
            float total = first + Harness.Get<CurrentLevel>("LevelStuff").stseconds;
            float shown = float.Parse(Regex.Match(s, @"TimeBox/Text_Time: ([\d.]+)s").Groups[1].Value);
            Assert.InRange(shown, total - 0.03f, total);

            s = h.Run("touch Guy-Torso Death", "frames 60", "show");
            Assert.Contains("IronFella/Text_IF_Fail: IRON FELLA: FAILED", s);
            Assert.Contains("IronFella/Text_IF_Stats: - | 2/37 |", s);

            h.Run("tap R", "frames 100");
            Assert.Equal(2, Scene);
            Assert.Equal(1, Globals.IFlvl);
            Assert.Equal(0f, Harness.Get<SaveCode>("LevelStuff").IF_time);
        }
    }

    [Fact]
    public void TheRunPassesOverLevelsLeftOutOfIronFella()
    {
        using (Harness h = new Harness(setup: Save(40)))
        {
            OpenIronFella(h);
            JumpTo(h, 26, 24);
            Win(h);
            h.Run("tap Return", "frames 100");
            Assert.Equal(28, Scene);
            Assert.Equal(26, Globals.IFlvl);
            Win(h);
            h.Run("tap Return", "frames 100");
            Assert.Equal(30, Scene);
        }
    }

    // The last Iron level goes on to the final cutscene, which goes on to the Iron ending; it
    // shows the run's total, uploads it and unlocks the Iron item; L sorts, Space leaves.
    [Fact]
    public void TheLastIronLevelLeadsToTheEndingWithTheFinalTimeOnItsBoard()
    {
        using (Harness h = new Harness(setup: Save(40)))
        {
            OpenIronFella(h);
            JumpTo(h, 40, 36);
            Win(h);
            float total = Harness.Get<SaveCode>("LevelStuff").IF_time;
            h.Run("tap Return", "frames 100");
            Assert.Equal(Game.FinalCutscene, Scene);

            h.Run("key Escape", "frames 60", "unkey Escape", "frames 100");
            Assert.Equal(Game.Ending, Scene);
            string s = h.Run("show");
            Assert.Contains("Canvas/Text_IF_Done: IRON FELLA COMPLETE!", s);
            Assert.Equal(1, Harness.Get<SaveCode>("LevelStuff").clothes[307]);

            s = h.Run("tap A", "frames 30", "show");
            Assert.Contains("CanvasIF/IF_time: " + total.ToString("0.00"), s);
            Assert.Equal((int)total, SteamLeaderboards.GetEntries("Iron Fella")[0].Score);
            Assert.Contains("CanvasIF/SteamLeaderboard: 1. ", s);

            s = h.Run("tap L", "frames 2", "show");
            Assert.Equal(2, PlayerPrefs.GetInt("LeaderboardSort"));
            Assert.Contains("Text_SortAround", s);
            Assert.DoesNotContain("Text_SortTop", s);

            h.Run("tap Space", "frames 100");
            Assert.Equal(Game.MainMenu, Scene);
        }
    }

    // The Iron ending ignores keys for 0.5 s after its board opens, then R starts a new run.
    [Fact]
    public void IronEndingIgnoresKeysJustAfterTheBoardOpensThenRStartsANewRun()
    {
        using (Harness h = new Harness(Game.Ending, setup: () => Globals.CurrentMode = Mode.Iron))
        {
            h.Run("frames 2", "tap A", "frames 5", "tap R", "frames 100");
            Assert.Equal(Game.Ending, Scene);
            h.Run("tap R", "frames 100");
            Assert.Equal(2, Scene);
            Assert.Equal(Mode.Iron, Globals.CurrentMode);
            Assert.Equal(1, Globals.IFlvl);
        }
    }

    // Two skipped levels are listed by number and name (the third line stays empty); a held
    // skip returns to the menu without saving progress past the cutscene.
    [Fact]
    public void FinalCutsceneListsSkippedLevelsInChineseAndAHeldSkipReturnsToTheMenu()
    {
        using (Harness h = new Harness(Game.FinalCutscene, SystemLanguage.ChineseSimplified, Save(40, 4, 39)))
        {
            string s = h.Run("frames 2", "key Escape", "frames 2", "show");
            Assert.Contains("Text_Levellist1: 关卡 4: " + Info(4).NameCHI, s);
            Assert.Contains("Text_Levellist2: 关卡 39: " + Info(39).NameCHI, s);
            Assert.Contains("Text_Levellist3: \n", s.Replace("\r", ""));
            Assert.Contains("Canvas/LevelSkipText: （按住Esc键跳过）", s);
            SaveCode save = Harness.Get<SaveCode>("LevelStuff");
            save.Load(40);
            Assert.NotEqual(Game.Ending, save.currentLevel);

            h.Run("frames 60", "unkey Escape", "frames 100");
            Assert.Equal(Game.MainMenu, Scene);
            Assert.Single(Regex.Matches(h.Log, "changing scene to 0"));
        }
    }

    // Nothing skipped: progress is saved, the animation plays, the list is hidden; the skip needs
    // one unbroken hold of over a second and then goes on to the ending.
    [Fact]
    public void FinalCutsceneWithNothingSkippedSavesPlaysAndAHeldSkipGoesToTheEnding()
    {
        using (Harness h = new Harness(Game.FinalCutscene, setup: Save(40)))
        {
            string s = h.Run("frames 2", "show");
            Assert.DoesNotContain("SkippedLevels", s);
            Assert.True(Harness.Get<Animation>("Anim").isPlaying);
            SaveCode save = Harness.Get<SaveCode>("LevelStuff");
            save.Load(40);
            Assert.Equal(Game.Ending, save.currentLevel);

            h.Run("key Escape", "frames 40", "unkey Escape", "frames 1", "key Escape", "frames 40",
                "unkey Escape", "frames 100");
            Assert.Equal(Game.FinalCutscene, Scene);
            h.Run("key Escape", "frames 60", "unkey Escape", "frames 100");
            Assert.Equal(Game.Ending, Scene);
            Assert.Single(Regex.Matches(h.Log, "changing scene to 42"));
        }
    }

    // With no input, the cutscene's clip (10 s) and the campaign ending's (20 s) end their scenes;
    // the Iron ending waits for a key.
    [Fact]
    public void TheFinalCutsceneAndTheCampaignEndingEndWithTheirClipsTheIronEndingWaits()
    {
        using (Harness h = new Harness(Game.FinalCutscene, setup: Save(40)))
        {
            h.Run("frames 490");
            Assert.Equal(Game.FinalCutscene, Scene);
            h.Run("frames 70");
            Assert.Equal(Game.Ending, Scene);
            h.Run("frames 990");
            Assert.Equal(Game.Ending, Scene);
            h.Run("frames 70");
            Assert.Equal(Game.MainMenu, Scene);
        }
        using (Harness h = new Harness(Game.Ending, setup: () => Globals.CurrentMode = Mode.Iron))
        {
            h.Run("frames 1100");
            Assert.Equal(Game.Ending, Scene);
        }
    }

    // The campaign ending unlocks its item and shows the prompt while a key is held; the skip
    // counts the hold net of releases: 0.8 s held, 0.3 s off, 0.4 s held is 0.9 s (stays), with
    // 0.6 s held instead 1.1 s (goes).
    [Fact]
    public void CampaignEndingUnlocksItsItemAndANetHoldOfOverASecondReturnsToTheMenu()
    {
        using (Harness h = new Harness(Game.Ending))
        {
            string s = h.Run("frames 2", "show");
            Assert.Equal(1, Harness.Get<SaveCode>("LevelStuff").clothes[304]);
            Assert.DoesNotContain("LevelSkipTextKB", s);
            Assert.Contains("Canvas/LevelSkipTextKB: (hold Esc to skip)", h.Run("key A", "frames 2", "show"));

            h.Run("unkey A", "key Escape", "frames 40", "unkey Escape", "frames 15", "key Escape",
                "frames 20", "unkey Escape", "frames 100");
            Assert.Equal(Game.Ending, Scene);
            h.Run("key Escape", "frames 40", "unkey Escape", "frames 15", "key Escape", "frames 30",
                "unkey Escape", "frames 100");
            Assert.Equal(Game.MainMenu, Scene);
        }
    }
}
