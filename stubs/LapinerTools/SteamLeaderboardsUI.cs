// Stand-in for the LapinerTools Steam leaderboard UI asset: uploads into the Steam stand-in's
// leaderboard store and shows downloaded rows as the text of a Text on its own GameObject.
using System.Collections.Generic;
using System.Text;
using LapinerTools.Steam.Data;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;

namespace LapinerTools.Steam.UI
{
    public class SteamLeaderboardsUI : MonoBehaviour
    {
        private const int TopRows = 10;

        public static void UploadScore(string board, int score)
        {
            SteamLeaderboards.UploadScore(board, SteamUser.GetSteamID(), SteamLocalUser.Name, score);
        }

        public void DownloadScores(string board)
        {
            List<LeaderboardEntry> rows = SteamLeaderboards.GetEntries(board);
            Show(rows.GetRange(0, System.Math.Min(TopRows, rows.Count)));
        }

        // About range rows with the local user in the middle; none when the user has no score.
        public void DownloadScoresAroundUser(string board, int range)
        {
            List<LeaderboardEntry> rows = SteamLeaderboards.GetEntries(board);
            int me = rows.FindIndex(e => e.User.m_SteamID == SteamUser.GetSteamID().m_SteamID);
            if (me < 0) { Show(new List<LeaderboardEntry>()); return; }
            int start = System.Math.Max(0, me - range / 2);
            Show(rows.GetRange(start, System.Math.Min(range, rows.Count - start)));
        }

        private void Show(List<LeaderboardEntry> rows)
        {
            Text text = GetComponent<Text>();
            if (text == null) text = gameObject.AddComponent<Text>();
            StringBuilder sb = new StringBuilder();
            foreach (LeaderboardEntry e in rows) sb.Append(LeaderboardRow.Format(e)).Append('\n');
            text.text = rows.Count == 0 ? "No scores" : sb.ToString().TrimEnd('\n');
        }
    }
}
