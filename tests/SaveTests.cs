// The save file, created on the first start, written by each Save* method, and migrated
// when it was made under an older database version.
using System.IO;
using Steamworks;
using UnityEngine;
using Xunit;

public class SaveTests
{
    /// <summary>
    /// Fetched anew on each use, because every Restart builds a new scene with its own SaveCode.
    /// </summary>
    private static SaveCode Save { get { return Harness.Get<SaveCode>("LevelStuff"); } }

    private static string SaveFile(Harness h)
    {
        // The save sits in a folder named by the Steam user's ID under the harness data folder.
        return Path.Combine(h.DataFolder, SteamUser.GetSteamID().ToString(), "playerInfo.dat");
    }

    [Fact]
    public void TheFirstStartCreatesTheSaveAndAWinIsInItNextTime()
    {
        using (Harness h = new Harness(3))
        {
            h.Run("frames 1");
            Assert.True(File.Exists(SaveFile(h)));
            // A first start writes database version 10 along with the new file.
            Assert.Equal(10, PlayerPrefs.GetInt("DataBaseVer"));
            h.Run("tap Space", "frames 80", "frames 49", "touch Guy-Torso FinishLine", "frames 1");

            h.Restart(3);
            Assert.Contains("TimeBox/Text_Best: 1.00s", h.Run("tap Space", "frames 3", "show"));
            // Winning level 3 raises the best level to 4, the one after it.
            Assert.Equal(4, Save.bestlevel);
        }
    }

    [Fact]
    public void EverySaveMethodWritesWhatItSays()
    {
        using (Harness h = new Harness(2))
        {
            h.Run("frames 1");
            SaveCode sc = Save;
            sc.SkipLevel(4);
            sc.SaveLevelTime(4, 12.5f);
            sc.SkipLevel(9);
            sc.SaveCurrentLevel(7);
            sc.SaveChar("charFace", 3);
            sc.SaveName("Ann");
            sc.UnlockItem(105);
            sc.SaveIF(2, 30f);
            sc.SaveIF(3, 12f);

            sc.Load(4);
            Assert.Equal(12.5f, sc.bestfinaltime);
            // Saving a time for level 4 clears its earlier skip, so only level 9 counts as
            // skipped.
            Assert.Equal(new[] { 0, 1 }, new[] { sc.levelskip[4], sc.levelskip[9] });
            Assert.Equal(1, sc.levelskipcount);
            Assert.Equal(7, sc.currentLevel);
            // SkipLevel(9) lifts the best level to 10, one past the skipped level.
            Assert.Equal(10, sc.bestlevel);
            Assert.Equal(3, sc.charFace[0]);
            Assert.Equal("Ann", sc.names[0]);
            Assert.Equal(1, sc.clothes[105]);
            // The two SaveIF calls add up: 30 + 12 gives 42, and the level reached is 4, one past
            // the last level given.
            Assert.Equal(42f, sc.IF_time);
            Assert.Equal(4, sc.IF_levelreached);
        }
    }

    // Times below level 27 and the skips are carried over, and so is the rest of the progress.
    [Fact]
    public void AnOlderSaveIsMigratedWithItsTimesBelowLevel27AndItsSkips()
    {
        using (Harness h = new Harness(2))
        {
            h.Run("frames 1");
            Save.SaveLevelTime(5, 20f);
            Save.SaveLevelTime(30, 40f);
            Save.SkipLevel(7);
            Save.UnlockItem(105);
            Save.SaveChar("charHat", 4);
            Save.SaveName("Ann");
            Save.SaveIF(2, 30f);
            // Marking the save as version 9 makes the next start migrate it.
            PlayerPrefs.SetInt("DataBaseVer", 9);

            h.Restart(2);
            h.Run("frames 1");
            Assert.Contains("updating database!", h.Log);
            Assert.Equal(10, PlayerPrefs.GetInt("DataBaseVer"));
            // The time saved on level 30 still leaves the best level at 31 after migration.
            Assert.Equal(31, Save.bestlevel);
            Assert.Equal(1, Save.levelskip[7]);
            Assert.Equal(1, Save.levelskipcount);
            Assert.Equal(1, Save.clothes[105]);
            Assert.Equal(4, Save.charHat[0]);
            Assert.Equal("Ann", Save.names[0]);
            Assert.Equal(30f, Save.IF_time);
            Save.Load(5);
            Assert.Equal(20f, Save.bestfinaltime);
            Save.Load(30);
            // 1000 is the empty time: the level 30 time is not carried over, while level 5 keeps
            // its 20.
            Assert.Equal(1000f, Save.bestfinaltime);
        }
    }

    // The new save is loaded at once, so the menu (which loads it only then) has it too.
    [Theory]
    [InlineData(4, "LevelStuff", 4)]
    [InlineData(0, "Code", 1)]
    public void AnUnreadableOlderSaveStartsAfresh(int scene, string holder, int bestlevel)
    {
        using (Harness h = new Harness(2))
        {
            h.Run("frames 1");
            // The save is overwritten with text that cannot be read, and marked as version 9 so
            // the next start tries to migrate it.
            File.WriteAllText(SaveFile(h), "not a save");
            PlayerPrefs.SetInt("DataBaseVer", 9);

            h.Restart(scene, () => Globals.GameRunning = true);
            h.Run("tap Space", "frames 30");
            Assert.Equal(10, PlayerPrefs.GetInt("DataBaseVer"));
            SaveCode save = Harness.Get<SaveCode>(holder);
            // Worked: the fresh save reports best level 4 when started in level 4 and 1 in the
            // menu, each with no best time.
            Assert.Equal(bestlevel, save.bestlevel);
            Assert.Equal(1000f, save.bestfinaltime);
            // (The failed read itself is printed; nothing else throws.)
            Assert.DoesNotMatch("(?m)^Exception: ", h.Log);
        }
    }
}
