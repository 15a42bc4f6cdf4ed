// Options, language, credits and quit.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsTests
{
    private static readonly string[] Toggles =
    {
        "btnLeaderboards", "btnVibration", "btnInvertCtrl", "btnMusic", "btnFullscreen", "btnVsync", "btnBloom",
        "btnDOF", "btnReflections"
    };

    // Back from a level: MainMenuCode skips the intro and shows the menu at once.
    internal static void AtMenu()
    {
        Globals.GameRunning = true;
    }

    internal static string[] Taps(string key, int n)
    {
        return Enumerable.Repeat(new[] { "tap " + key, "frames 2" }, n).SelectMany(c => c).ToArray();
    }

    /// <summary>Opens the main panel's button n (0 Quit ... 6 Options, 7 Controls, 8 Credits).</summary>
    internal static void Open(Harness h, int n)
    {
        // (The menu's show animation turns the main panel on at 0.3 s.)
        h.Run("frames 20");
        h.Run(Taps("DownArrow", n));
        h.Run("tap Return", "frames 3");
    }

    // The next run of the player: the intro steps skip themselves, any key shows the menu.
    internal static void NextStart(Harness h)
    {
        h.Restart();
        h.Run("frames 60", "tap Space", "frames 30");
    }

    internal static float MasterVol()
    {
        Prefabs.Mixer.GetFloat("MasterVol", out float v);
        return v;
    }

    [Fact]
    public void EveryOptionChangesItsLabelIsSavedAndIsAppliedOnTheNextStart()
    {
        using (Harness h = new Harness(setup: AtMenu))
        {
            // The menu applies the defaults at start: volume 7, bloom and depth of field on.
            h.Run("frames 1");
            Assert.Equal(Mathf.Log10(0.7f) * 20f, MasterVol(), 3);
            Assert.True(Harness.Get<MainMenuCode>("Code").ppp.bloom.enabled);
            Assert.True(Harness.Get<MainMenuCode>("Code").ppp.depthOfField.enabled);
            Open(h, 6);
            // Rows 1-12: a click on each two-state button, one step down on each stepper (rows 5-7).
            for (int row = 1; row <= 12; row++)
            {
                h.Run("tap DownArrow", "frames 2", row >= 5 && row <= 7 ? "tap LeftArrow" : "tap Return", "frames 2");
            }
            string s = h.Run("show");
            foreach (string t in Toggles)
            {
                bool on = t == "btnInvertCtrl";
                Assert.Contains("Options/Buttons/" + t + (on ? "/On: On" : "/Off: Off"), s);
                Assert.DoesNotContain(t + (on ? "/Off" : "/On"), s);
            }
            Assert.Contains("btnVolume/Value: 6", s);
            Assert.Contains("btnQuality/Value: High", s);
            Assert.Contains("btnResolution/Value: 1600 x 900 @ 60Hz", s);
            Assert.Equal(1, PlayerPrefs.GetInt("Options_Inv"));
            Assert.Equal(0, PlayerPrefs.GetInt("Options_Post_Reflections"));
            Assert.Equal(6, PlayerPrefs.GetInt("Options_Volume"));
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            Assert.Equal(1, PlayerPrefs.GetInt("Options_Resolution"));
            Assert.Equal(Mathf.Log10(0.6f) * 20f, MasterVol(), 3);
            Prefabs.Mixer.GetFloat("MusicVol", out float music);
            Assert.Equal(-80f, music);
            Assert.Equal(1600, Screen.width);
            Assert.False(Screen.fullScreen);
            Assert.Equal(0, QualitySettings.vSyncCount);

            NextStart(h);
            // The menu's own SetVolume, SetBloom and SetDOF, before the options are opened.
            Assert.Equal(Mathf.Log10(0.6f) * 20f, MasterVol(), 3);
            Assert.False(Harness.Get<MainMenuCode>("Code").ppp.bloom.enabled);
            Assert.False(Harness.Get<MainMenuCode>("Code").ppp.depthOfField.enabled);
            Open(h, 6);
            string again = h.Run("show");
            Func<string, string> panel = x => string.Join("\n", x.Split('\n').Where(l => l.StartsWith("  Options/")));
            Assert.Equal(panel(s), panel(again));
            Assert.False(Harness.Get<MainMenuCode>("Code").ppp.screenSpaceReflection.enabled);
        }
    }

    // Options starts with the menu, not when its panel opens: a saved Music Off is applied, and
    // every key is written with its default, so the levels find Options_Leaderboards and _Volume.
    // A resolution saved on a display with more modes falls back to this one's last, and the
    // settings after it still apply.
    [Fact]
    public void SavedOptionsAreAppliedAndWrittenWhenTheMenuLoads()
    {
        using (Harness h = new Harness(setup: () =>
        {
            AtMenu();
            PlayerPrefs.SetInt("Options_Music", 0);
            PlayerPrefs.SetInt("Options_Resolution", 5);
            PlayerPrefs.SetInt("Options_Vsync", 0);
        }))
        {
            h.Run("frames 2");
            Prefabs.Mixer.GetFloat("MusicVol", out float music);
            Assert.Equal(-80f, music);
            Assert.Equal(1, PlayerPrefs.GetInt("Options_Leaderboards"));
            Assert.Equal(7, PlayerPrefs.GetInt("Options_Volume"));
            Assert.Equal(2, PlayerPrefs.GetInt("Options_Resolution"));
            Assert.Equal(0, QualitySettings.vSyncCount);
        }
    }

    [Theory]
    [InlineData(5, "LeftArrow", "0", "Options_Volume", 0)]
    [InlineData(5, "RightArrow", "10", "Options_Volume", 10)]
    [InlineData(6, "LeftArrow", "Low", "UnityGraphicsQuality", 0)]
    [InlineData(6, "RightArrow", "Ultra", "UnityGraphicsQuality", 3)]
    [InlineData(7, "LeftArrow", "1280 x 720 @ 60Hz", "Options_Resolution", 0)]
    [InlineData(7, "RightArrow", "1920 x 1080 @ 60Hz", "Options_Resolution", 2)]
    public void SteppersStopAtTheirLimits(int row, string key, string label, string pref, int value)
    {
        using (Harness h = new Harness(setup: AtMenu))
        {
            Open(h, 6);
            h.Run(Taps("DownArrow", row));
            string s = h.Run("key " + key, "frames 200", "unkey " + key, "frames 2", "show");
            Assert.Contains("/Value: " + label + "\n", s.Replace("\r", ""));
            Assert.Equal(value, PlayerPrefs.GetInt(pref));
            if (label == "0")
            {
                Assert.Equal(-80f, MasterVol());
            }
            if (label == "10")
            {
                Assert.Equal(0f, MasterVol(), 3);
            }
        }
    }

    [Fact]
    public void ChosenLanguageIsSavedShownEverywhereAndKeptOnTheNextStart()
    {
        using (Harness h = new Harness(setup: AtMenu))
        {
            Open(h, 6);
            // Row 14: Svenska.
            string s = h.Run(Taps("DownArrow", 14).Concat(new[] { "tap Return", "frames 2", "show" }).ToArray());
            Assert.Equal((int)SystemLanguage.Swedish, PlayerPrefs.GetInt("Language"));
            Assert.Contains("Options/Buttons/Button-Back/Text: Tillbaka", s);
            Assert.Contains("Options/Buttons/btnVolume/Label: Volym", s);
            Assert.Contains("Options/Buttons/btnMusic/On: På", s);
            // A text the script writes follows on its next write.
            s = h.Run(Taps("UpArrow", 8).Concat(new[] { "tap LeftArrow", "frames 2", "show" }).ToArray());
            Assert.Contains("btnQuality/Value: Hög", s);
            // Texts that were hidden catch up when shown.
            s = h.Run("tap Escape", "frames 2", "show");
            Assert.Contains("Code/Menu/Buttons/Button-NewGame/Text: Nytt spel", s);

            NextStart(h);
            s = h.Run("show");
            Assert.Equal(SystemLanguage.Swedish, MultiLanguageManager.GetCurrentLanguage());
            Assert.Contains("Code/Menu/Buttons/Button-NewGame/Text: Nytt spel", s);
            Open(h, 6);
            Assert.Contains("btnQuality/Value: Hög", h.Run("show"));
        }
    }

    [Fact]
    public void CreditsShowOneSlideAtATimeEveryFiveSecondsAndNextWraps()
    {
        using (Harness h = new Harness(setup: AtMenu))
        {
            Open(h, 8);
            Func<string> slides = () => string.Join(",", h.Run("show").Split('\n')
                .Where(l => l.Contains("Credits/Slide")).Select(l => l.Trim().Substring(8, 6)));
            h.Run("frames 1");
            Assert.Equal("Slide1", slides());
            h.Run("frames 240");
            Assert.Equal("Slide1", slides());
            h.Run("frames 15");
            Assert.Equal("Slide2", slides());
            h.Run("tap DownArrow", "frames 2", "tap Return", "frames 2");
            Assert.Equal("Slide3", slides());
            h.Run("tap Return", "frames 2");
            Assert.Equal("Slide1", slides());
        }
    }

    [Theory]
    [InlineData(0, "frames 2", "tap Return", "frames 2")]
    [InlineData(2, "frames 10", "tap Space", "frames 100", "tap Escape", "frames 2", "tap UpArrow", "frames 2",
        "tap Return", "frames 2")]
    public void QuitShutsSteamDownAndEndsThePlayer(int scene, params string[] commands)
    {
        using (Harness h = new Harness(scene, setup: scene == 0 ? AtMenu : (Action)null))
        {
            Assert.False(Steamworks.SteamAPI.IsShutDown);
            h.Run(commands);
            Assert.True(Steamworks.SteamAPI.IsShutDown);
            Assert.True(Engine.QuitRequested);
            Assert.Contains("Application.Quit", h.Log);
        }
    }
}
