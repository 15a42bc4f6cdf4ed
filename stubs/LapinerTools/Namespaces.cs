// Stand-in for the rest of the LapinerTools Steam asset: the scripts import LapinerTools.Steam,
// LapinerTools.Steam.Data and LapinerTools.Steam.Demo, so each namespace holds one small type.
using Steamworks;

namespace LapinerTools.Steam
{
    // Exists so that `using LapinerTools.Steam;` resolves; names the stand-in's local user.
    internal static class SteamLocalUser
    {
        internal static string Name => SteamUser.LocalName;
    }
}

namespace LapinerTools.Steam.Data
{
    // Exists so that `using LapinerTools.Steam.Data;` resolves; formats one shown leaderboard row.
    internal static class LeaderboardRow
    {
        internal static string Format(LeaderboardEntry e) => e.Rank + ". " + e.Name + " " + e.Score;
    }
}

namespace LapinerTools.Steam.Demo
{
    // Exists so that `using LapinerTools.Steam.Demo;` resolves; the asset's demo scenes are not used.
    internal static class DemoNamespace
    {
    }
}
