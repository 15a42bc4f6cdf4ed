/*
 * Runs the ending scene, with behaviour set by game mode. On Start it loads this scene's save
 * data, unlocks an item, and picks and plays an animation clip. In Normal mode, holding the skip
 * input returns to scene 0. In Iron mode, the first key or button opens the leaderboard canvas. It
 * shows the final time and, if leaderboards are enabled, uploads and fetches scores. After a short
 * delay, buttons there sort the board, restart Iron mode or exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;
using LapinerTools.Steam.UI;
using LapinerTools.Steam;
using UnityEngine.UI;

public class LvlEnding : MonoBehaviour
{
    DetectInput DI;
    SaveCode SaveCode;

    public Animation anim;
    public AnimationClip[] AnimClip;


    public SteamLeaderboardsUI SLUI;
    public GameObject[] btns;


    /// <summary>
    /// In Normal mode this is seconds of skip input held; in Iron mode it counts the delay after
    /// the leaderboard opens.
    /// </summary>
    float SkipTimer;

    GameObject LevelSkipTextGP;
    GameObject LevelSkipTextKB;

    public GameObject CanvasIF;

    public GameObject[] IFUI;
    Text IF_time;

    private GameObject FadeOut;
    void Start()
    {
        DI = GetComponent<DetectInput>();

        SaveCode = GameObject.Find("LevelStuff").GetComponent<SaveCode>();
        LevelSkipTextGP = GameObject.Find("LevelSkipTextGP");
        LevelSkipTextKB = GameObject.Find("LevelSkipTextKB");
        LevelSkipTextGP.SetActive(false);
        LevelSkipTextKB.SetActive(false);

        IF_time = GameObject.Find("IF_time").GetComponent<Text>();

        SaveCode.Load(SceneManager.GetActiveScene().buildIndex);

        if (Globals.CurrentMode == Mode.Normal)
        {
            SaveCode.UnlockItem(304);
            anim.clip = AnimClip[0];
        }
        else if (Globals.CurrentMode == Mode.Iron)
        {
            SaveCode.UnlockItem(307);
            anim.clip = AnimClip[1];
            IFUI[0].SetActive(true);
            IFUI[1].SetActive(true);
        }

        anim.Play();
        // Update treats the canvas being inactive as "leaderboard not yet shown".
        CanvasIF.SetActive(false);
    }

    public void ChangeScene(int s)
    {
        print("changing scene to " + s);

        FadeOut = Instantiate(Resources.Load("FadeToBlack", typeof(GameObject))) as GameObject;
        // ScreenFader handles the actual load; the FadeOut reference also lets Update avoid
        // spawning a second fade.
        FadeOut.GetComponent<ScreenFader>().Destination = s;
    }

    public void ShowLeaderboard()
    {
        CanvasIF.SetActive(true);
        IFUI[0].SetActive(false);
        IFUI[1].SetActive(false);
        IFUI[2].SetActive(true);

        IF_time.text = SaveCode.IF_finalstring;

        // An unset option reads as 0, so scores are neither uploaded nor fetched unless it was
        // stored as 1.
        if (PlayerPrefs.GetInt("Options_Leaderboards") == 1)
        {
            SteamLeaderboardsUI.UploadScore("Iron Fella", (int)SaveCode.IF_final);
            LeaderboardDownload("Iron Fella");
        }
    }

    public void LeaderboardSort()
    {
        // Flips between 1 (top scores, the default when unset) and 2 (scores around the player),
        // then refetches the board.
        if (PlayerPrefs.GetInt("LeaderboardSort", 1) == 1)
        {
            PlayerPrefs.SetInt("LeaderboardSort", 2);
        }
        else
        {
            PlayerPrefs.SetInt("LeaderboardSort", 1);
        }
        LeaderboardDownload("Iron Fella");
    }

    public void LeaderboardDownload(string board)
    {
        if (PlayerPrefs.GetInt("LeaderboardSort", 1) == 1)
        {
            SLUI.DownloadScores(board);
            // Children 0 and 1 of the first button are the two sort indicators; only the one
            // matching the mode is shown.
            btns[0].transform.GetChild(0).gameObject.SetActive(true);
            btns[0].transform.GetChild(1).gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("LeaderboardSort", 1) == 2)
        {
            SLUI.DownloadScoresAroundUser(board, 9);
            btns[0].transform.GetChild(0).gameObject.SetActive(false);
            btns[0].transform.GetChild(1).gameObject.SetActive(true);
        }
    }
    private void Update()
    {
        Globals.device = InputManager.ActiveDevice;
        if (Globals.CurrentMode == Mode.Normal)
        {
            if (Input.anyKey || Globals.device.AnyButton)
            {
                if (Globals.IsGamepad == true)
                {
                    LevelSkipTextGP.SetActive(true);
                    LevelSkipTextKB.SetActive(false);
                }
                else
                {
                    LevelSkipTextGP.SetActive(false);
                    LevelSkipTextKB.SetActive(true);
                }
            }
            else
            {
                LevelSkipTextGP.SetActive(false);
                LevelSkipTextKB.SetActive(false);
            }

            if (Globals.device.Action1 || Input.GetKey(KeyCode.Escape))
            {
                // Holding adds frame time and releasing drains it back toward 0, so progress
                // decays rather than resetting. For example, holding 0.7 s and then releasing for
                // 0.3 s leaves 0.4, so just over 0.6 s more of holding is needed.
                SkipTimer += Time.deltaTime;
            }
            else if (SkipTimer > 0)
            {
                SkipTimer -= Time.deltaTime;

            }

            // Without the FadeOut check, the held button would spawn a new fade every frame once
            // the timer passes 1.
            if (SkipTimer > 1 && FadeOut == null)
            {
                ChangeScene(0);
            }
        }


        
        if (Globals.CurrentMode == Mode.Iron)
        {
            if ((Input.anyKeyDown && CanvasIF.activeSelf == false) || (Globals.device.AnyButton && CanvasIF.activeSelf == false))
            {
                ShowLeaderboard();
            }

            // For the first half second after the leaderboard opens, the method returns early.
            // This keeps the press that opened it from also sorting, restarting or exiting.
            if (CanvasIF.activeSelf == true && SkipTimer < 0.5f)
            {
                SkipTimer += Time.deltaTime;
                return;
            }

            if (Globals.device.Action3.WasPressed || Input.GetKeyDown(KeyCode.L))
            {
                LeaderboardSort();
            }

            if (Globals.device.Action4.WasPressed || Input.GetKeyDown(KeyCode.R))
            {
                IronFella();
            }

            if (Globals.device.Action1.WasPressed || Input.GetKeyDown(KeyCode.Space))
            {
                ChangeScene(0);
            }
        }
    }

    public void IronFella()
    {
        // Restarting resets the Iron level counter to 0 before loading scene 2.
        Globals.CurrentMode = Mode.Iron;
        Globals.IFlvl = 0;
        ChangeScene(2);

    }
}
