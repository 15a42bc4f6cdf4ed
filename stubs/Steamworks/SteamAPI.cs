// Stand-in for the Steam client API (Steamworks): running, signed in as one local user; keeps
// achievements, screenshots and leaderboard scores in memory.
using System.Collections.Generic;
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

        // Engine.Reset() calls this: forgets achievements, screenshots and leaderboards.
        internal static void Reset()
        {
            IsShutDown = false;
            SteamUserStats.achievements.Clear();
            SteamScreenshots.Count = 0;
            SteamLeaderboards.boards.Clear();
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
            achieved = achievements.Contains(name);
            return true;
        }

        public static bool SetAchievement(string name)
        {
            achievements.Add(name);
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
}
