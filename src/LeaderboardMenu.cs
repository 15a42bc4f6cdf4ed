/*
 * Shows a Steam leaderboard either from the top or around the player, and remembers the choice in
 * PlayerPrefs.
 */
using UnityEngine;

using LapinerTools.Steam.Data;

using UnityEngine.UI;

public class LeaderboardMenu : MonoBehaviour
{
	public LapinerTools.Steam.UI.SteamLeaderboardsUI SLUI;
	public GameObject btn_Leaderboards;
	
	private string LeaderboardName;
	
	
	void Start()
	{
	}
	
	void Update()
	{
	}

	public void LeaderboardSort()
	{
		// The mode defaults to 1, and each call flips it between 1 and 2, then reloads the last
		// board.
		if(PlayerPrefs.GetInt("LeaderboardSort", 1) == 1)
		{
			PlayerPrefs.SetInt("LeaderboardSort", 2);
		}
		else
		{
			PlayerPrefs.SetInt("LeaderboardSort", 1);
		}
		LeaderboardDownload(LeaderboardName);
	}
	
	public void LeaderboardDownload(string board)
	{
		LeaderboardName = board;
		// Each mode shows one of the button's first two children, which marks the current view.
		// Any stored value other than 1 or 2 starts no download.
		if(PlayerPrefs.GetInt("LeaderboardSort", 1) == 1)
		{
			SLUI.DownloadScores(board);
			btn_Leaderboards.transform.GetChild(0).gameObject.SetActive(true);
			btn_Leaderboards.transform.GetChild(1).gameObject.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("LeaderboardSort", 1) == 2)
		{
			SLUI.DownloadScoresAroundUser(board, 9);
			btn_Leaderboards.transform.GetChild(0).gameObject.SetActive(false);
			btn_Leaderboards.transform.GetChild(1).gameObject.SetActive(true);
		}
	}
}
