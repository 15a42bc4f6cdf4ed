// Stand-in for Steam's online leaderboards: a store keeping each user's best (lowest) score per
// board, kept between starts by SteamAccount. Not a Steamworks type; the leaderboard UI stand-in
// and the host use it.
using System.Collections.Generic;

namespace Steamworks
{
    public class LeaderboardEntry
    {
        public int Rank; // 1-based
        public CSteamID User;
        public string Name;
        public int Score;
    }

    public static class SteamLeaderboards
    {
        internal static readonly Dictionary<string, List<LeaderboardEntry>> boards = new Dictionary<string, List<LeaderboardEntry>>();

        // Keeps score when it beats (is lower than) the user's kept one; true when kept.
        public static bool UploadScore(string board, CSteamID user, string name, int score)
        {
            SteamAccount.Load();
            if (!Keep(board, user, name, score)) return false;
            SteamAccount.Save();
            return true;
        }

        internal static bool Keep(string board, CSteamID user, string name, int score)
        {
            List<LeaderboardEntry> list;
            if (!boards.TryGetValue(board, out list)) boards[board] = list = new List<LeaderboardEntry>();
            LeaderboardEntry e = list.Find(x => x.User.m_SteamID == user.m_SteamID);
            if (e != null && e.Score <= score) return false;
            if (e == null) list.Add(e = new LeaderboardEntry { User = user });
            e.Name = name;
            e.Score = score;
            list.Sort((a, b) => a.Score != b.Score ? a.Score.CompareTo(b.Score) : a.User.m_SteamID.CompareTo(b.User.m_SteamID));
            for (int i = 0; i < list.Count; i++) list[i].Rank = i + 1;
            return true;
        }

        // The board's entries, best first (empty for an unknown board).
        public static List<LeaderboardEntry> GetEntries(string board)
        {
            SteamAccount.Load();
            List<LeaderboardEntry> list;
            return boards.TryGetValue(board, out list) ? new List<LeaderboardEntry>(list) : new List<LeaderboardEntry>();
        }
    }
}
