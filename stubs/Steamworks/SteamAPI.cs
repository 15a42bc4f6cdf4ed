// Stand-in for the Steam client API (Steamworks): running, signed in as one local user; keeps
// achievements and leaderboard scores as an account keeps them (SteamAccount, a file in the data
// folder), and counts screenshots.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Steamworks
{
    public struct CSteamID
    {
        public ulong m_SteamID;
        public CSteamID(ulong id) { m_SteamID = id; }
        public override string ToString() => m_SteamID.ToString();
    }

    public static class SteamAPI
    {
        public static bool IsShutDown { get; private set; }

        public static bool Init()
        {
            IsShutDown = false;
            return true;
        }

        public static void RunCallbacks() { }

        public static void Shutdown()
        {
            IsShutDown = true;
            Debug.Log("SteamAPI shut down");
        }

        // Engine.Reset() calls this: forgets screenshots, and the account's data until it is read
        // again from the data folder.
        internal static void Reset()
        {
            IsShutDown = false;
            SteamScreenshots.Count = 0;
            SteamAccount.Reset();
        }
    }

    public static class SteamUser
    {
        public static readonly CSteamID LocalUser = new CSteamID(76561190000000001UL);
        public const string LocalName = "LocalPlayer";
        public static CSteamID GetSteamID() => LocalUser;
    }

    public static class SteamApps
    {
        public static int GetAppBuildId() => 1;
    }

    public static class SteamUserStats
    {
        internal static readonly HashSet<string> achievements = new HashSet<string>();

        public static bool GetAchievement(string name, out bool achieved)
        {
            SteamAccount.Load();
            achieved = achievements.Contains(name);
            return true;
        }

        public static bool SetAchievement(string name)
        {
            SteamAccount.Load();
            if (achievements.Add(name)) SteamAccount.Save();
            return true;
        }

        public static bool StoreStats() => true;
    }

    public static class SteamScreenshots
    {
        public static int Count { get; internal set; } // screenshots triggered since Reset

        public static void TriggerScreenshot()
        {
            Count++;
            Debug.Log("Screenshot " + Count + " taken");
        }
    }

    // Not a Steamworks type: what the account keeps between starts, in steam-account.txt in
    // Application.persistentDataPath, read on first use after a Reset and written on each change.
    // A line is "achievement NAME" or "score BOARD USER NAME SCORE", tab-separated.
    internal static class SteamAccount
    {
        private static bool loaded;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "steam-account.txt");

        internal static void Reset()
        {
            loaded = false;
            SteamUserStats.achievements.Clear();
            SteamLeaderboards.boards.Clear();
        }

        internal static void Load()
        {
            if (loaded) return;
            loaded = true;
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] p = line.Split('\t');
                if (p[0] == "achievement" && p.Length == 2) SteamUserStats.achievements.Add(p[1]);
                if (p[0] == "score" && p.Length == 5) SteamLeaderboards.Keep(p[1], new CSteamID(ulong.Parse(p[2])), p[3], int.Parse(p[4]));
            }
        }

        internal static void Save()
        {
            List<string> lines = new List<string>();
            foreach (string a in SteamUserStats.achievements) lines.Add("achievement\t" + a);
            foreach (KeyValuePair<string, List<LeaderboardEntry>> board in SteamLeaderboards.boards)
                foreach (LeaderboardEntry e in board.Value)
                    lines.Add("score\t" + board.Key + "\t" + e.User + "\t" + e.Name + "\t" + e.Score);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lines);
        }
    }
}
