// Hotseat multiplayer, from the setup panels to the match winner.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MultiplayerTests
{
    private const string Stats = "LevelStuff/Canvas/MP/Text_MP_Stats: ";
    private const string Winner = "LevelStuff/Canvas/MP/Text_MP_Name: ";

    /// <summary>
    /// One entry a turn: "F50" finishes after 50 frames of play, "D12" falls 12 out from the start.
    /// A turn starts with Return, or with N for a player's first attempt after a fall.
    /// </summary>
    private static void Turns(Harness h, params string[] turns)
    {
        foreach (string t in turns)
        {
            bool next = Globals.CurrentState == State.Lost && Harness.Get<CurrentLevel>("LevelStuff").attempts == 0;
            h.Run(next ? "tap N" : "tap Return", "frames 80");
            string n = t.Substring(1);
            if (t[0] == 'F')
            {
                h.Run("frames " + n, "touch Guy-Torso FinishLine", "frames 110");
            }
            else
            {
                h.Run("move Fella(Clone) 0 0 -" + n, "frames 1", "touch Guy-Torso Death", "frames 60");
            }
        }
    }

    /// <summary>
    /// Players named Ann, Bo, Cy in the save, then level `level` of the pack {2, 3} in MP mode,
    /// one attempt each.
    /// </summary>
    private static Harness Match(int level, int players)
    {
        Harness h = new Harness(setup: () => Globals.GameRunning = true);
        h.Run("frames 2");
        string[] names = { "Ann", "Bo", "Cy" };
        for (int i = 1; i <= players; i++)
        {
            Globals.Player = i;
            Harness.Get<SaveCode>("Code").SaveName(names[i - 1]);
        }
        h.Restart(level, () =>
        {
            Globals.CurrentMode = Mode.MP;
            Globals.MPlvls = new[] { 2, 3 };
            Globals.MPlvl = level - 2;
            PlayerPrefs.SetInt("MpPlayers", players);
            PlayerPrefs.SetInt("MpAttempts", 1);
            // The pack's first level, won by Ann.
            Globals.MPWinner[2] = level == 3 ? 1 : 0;
        });
        return h;
    }

    [Fact]
    public void TwoPlayersSetUpInTheMenuPlayATwoLevelMatchAndHoldReturnForTheMenu()
    {
        // A win left over from an earlier match on level 3.
        using (Harness h = new Harness(setup: () => { Globals.GameRunning = true; Globals.MPWinner[3] = 1; }))
        {
            // The menu's show animation ends first (0.3 s).
            h.Run("frames 20", "tap UpArrow", "frames 2", "tap UpArrow", "frames 2", "tap UpArrow", "frames 2",
                "tap UpArrow", "frames 2", "tap Return", "frames 3");
            Assert.Contains("MPSetup/DescText: Welcome to the Local Hotseat Multiplayer mode.", h.Run("show"));

            // Players stays at its lower limit 2, attempts 3 -> 2, pack 1 and back to 0.
            string s = h.Run("tap DownArrow", "frames 2", "tap LeftArrow", "frames 2", "show");
            Assert.Contains("MPSetup/DescText: Set the number of players.  |  | (2-100)", s);
            Assert.Contains("Button-Players/Value: 2", s);
            s = h.Run("tap DownArrow", "frames 2", "tap LeftArrow", "frames 2", "show");
            Assert.Contains("MPSetup/DescText: Set the number attempts each player gets per level.", s);
            Assert.Contains("Button-Attempts/Value: 2", s);
            s = h.Run("tap DownArrow", "frames 2", "tap RightArrow", "frames 2", "show");
            Assert.Contains("Button-Levels/Value: Five Walks", s);
            Assert.Equal(new[] { 4, 5, 6, 7, 8 }, Globals.MPlvls);
            s = h.Run("tap LeftArrow", "frames 2", "show");
            Assert.Contains("MPSetup/DescText: 'Two Steps' includes:  | The Meadow | The Pier", s);
            Assert.Equal(new[] { 2, 3 }, Globals.MPlvls);
            s = h.Run("tap DownArrow", "frames 2", "show");
            Assert.Contains("MPSetup/DescText: Game settings: | Players: 2 | Attempts: 2 | Levels: Two Steps", s);
            Assert.Equal(new[] { 2, 2, 0 },
                new[] { PlayerPrefs.GetInt("MpPlayers"), PlayerPrefs.GetInt("MpAttempts"), PlayerPrefs.GetInt("MpLevels") });

            // Player 1 types a name and presses Randomize; player 2 leaves the name empty.
            s = h.Run("tap Return", "frames 3", "show");
            Assert.Contains("MPPlayers/Text_PlayerNo: 1 / 2", s);
            h.Run("tap DownArrow", "frames 2", "tap Return", "frames 2", "key LeftShift", "tap A", "frames 2",
                "unkey LeftShift", "tap N", "frames 2", "tap N", "frames 2", "tap DownArrow", "frames 2");
            s = h.Run("tap Return", "frames 2", "tap DownArrow", "frames 2", "tap Return", "frames 3", "show");
            Assert.Contains("MPPlayers/Text_PlayerNo: 2 / 2", s);
            Assert.Contains("Button-Next/btn_Play: Play", s);
            s = h.Run("tap Return", "frames 100");
            Assert.Contains("going to level: 2", s);
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(new[] { "Ann", "Player 2" }, Harness.Get<SaveCode>("LevelStuff").names[1..3]);

            // Level 2: Ann falls at 12, then at 10; Player 2 finishes and wins the level.
            Turns(h, "D12");
            s = h.Run("show");
            Assert.Contains("Text_Message: ATTEMPTS LEFT: 1", s);
            Assert.Contains("MPDistTag(Clone)/Sign/Text_Name: Ann", s);
            Turns(h, "D10");
            Assert.Contains("Text_Message: NEXT PLAYER: Player 2", h.Run("show"));
            Turns(h, "F50");
            s = h.Run("show");
            Assert.Contains(Winner + "Player 2", s);
            Assert.Contains(Stats + "Ann / (DNF) / Best distance: 12  | Player 2 / 1:", s);

            // Level 3: nobody finishes, Player 2 gets furthest: the match is Player 2's, 2 to 0.
            h.Run("tap Return", "frames 100");
            Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
            Turns(h, "D5", "D5", "D8", "D6");
            s = h.Run("show");
            Assert.Contains("Text_MP_MatchWinner: MATCH WINNER", s);
            Assert.Contains(Winner + "Player 2", s);
            Assert.Contains(Stats + "Ann / Wins: 0  | Player 2 / Wins: 2", s);

            h.Run("tap Return", "frames 60");
            Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
            h.Run("key Return", "frames 60", "unkey Return", "frames 100");
            Assert.Equal(Game.MainMenu, SceneManager.GetActiveScene().buildIndex);
            Assert.Contains("Code/Menu/Buttons/Button-Multiplayer", h.Run("show"));
        }
    }

    [Theory]
    // The fastest finisher wins, though finishing later or a faller got further.
    [InlineData(new[] { "F150", "D30", "F50" }, 3, "Cy")]
    // A slower finish does not take the win from a faster one.
    [InlineData(new[] { "F50", "F150", "D30" }, 1, "Ann")]
    // Nobody finishes: the furthest fall wins.
    [InlineData(new[] { "D10", "D25", "D5" }, 2, "Bo")]
    public void LevelWinnerIsTheFastestFinisherElseTheFurthest(string[] turns, int winner, string name)
    {
        using (Harness h = Match(2, 3))
        {
            Turns(h, turns);
            string s = h.Run("show");
            Assert.Equal(winner, Globals.MPWinner[2]);
            Assert.Contains("Text_MP_LevelWinner: LEVEL WINNER", s);
            Assert.Contains(Winner + name, s);
            Assert.Contains("btn_MPNextLevel", s);
        }
    }

    [Theory]
    // Ann won level 2; Cy wins level 3: a tie of the two with most wins, Bo left out.
    [InlineData(new[] { "D5", "D8", "F50" }, "Ann / Cy (Tie)", "Ann / Wins: 1  | Bo / Wins: 0  | Cy / Wins: 1")]
    [InlineData(new[] { "F50", "D8", "D5" }, "Ann", "Ann / Wins: 2  | Bo / Wins: 0  | Cy / Wins: 0")]
    public void MatchWinnerHasMostLevelWinsWithTiesShared(string[] turns, string name, string wins)
    {
        using (Harness h = Match(3, 3))
        {
            Turns(h, turns);
            string s = h.Run("show");
            Assert.Contains("Text_MP_MatchWinner: MATCH WINNER", s);
            Assert.Contains(Winner + name + "\n", s.Replace("\r", ""));
            Assert.Contains(Stats + wins, s);
        }
    }
}
