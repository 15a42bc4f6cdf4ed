/*
 * Starts the Steam API, pumps its callbacks every frame and shuts it down through StopSteam. In a
 * built game, an exception from initialization shows ErrorSteam and sets timeScale to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Steamworks;

public class SteamCode : MonoBehaviour {

	public GameObject Code, ErrorSteam;

    private void Start()
    {
        try
        {
            SteamAPI.Init();
            print("SteamId: " + SteamUser.GetSteamID());
            print("AppId: " + SteamApps.GetAppBuildId());
        }
        catch (System.Exception)
        {
            print("Couldn't init for some reason (steam is closed etc)");
            if (ErrorSteam!=null && !Application.isEditor) {
                Instantiate(ErrorSteam);
                Time.timeScale = 0;
            }
        }

        //if main menu enable codes
        if (SceneManager.GetActiveScene().buildIndex == 0) {
            // Code is activated only in the scene at build index 0.
            Code.SetActive(true);
        }
    }

    void Update () {
        SteamAPI.RunCallbacks();
    }

    public void StopSteam()
    {
        SteamAPI.Shutdown();
    }
}
