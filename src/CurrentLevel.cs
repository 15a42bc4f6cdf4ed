/*
 * Runs one level. Start gathers scene objects and save data, then removes the player (LevelCam) or
 * spawns it for the intro. Update reads input every frame and acts on Globals.CurrentState (Ready,
 * Startline, Playing, Lost, Won), handing off to StartLevel, SkipLevel, NextLevel, Restart or
 * ChangeScene. StartLevel respawns the player, resets the tagged objects and the finish line, and
 * zeroes the timers. Win adds the run time, saves best times, clothing unlocks and progress, and
 * updates the Steam leaderboard and achievements. Every scene change spawns a fade prefab that is
 * handed the destination build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using InControl;
using System.IO;
using Steamworks;
using System.Linq;
using LapinerTools.Steam.Demo;
using LapinerTools.Steam.UI;
using UnityEngine.Audio;

public class CurrentLevel : MonoBehaviour {

    /// <summary>
    /// CustomLookAt reads this flag and stops turning the camera while it is true. StartLevel
    /// clears it.
    /// </summary>
    public bool StopCam;

    private AudioSource Audio_Start;
    private Animation LoudSpeakerAnim;

    public GameObject CamPivot;
    public GameObject Fella;
    public StiltCode SC;

    private Transform StartPos;

    /// <summary>
    /// Filled once in Start from the "Reset" tag, so objects tagged later are not included.
    /// StartLevel calls Reset on each one, and the first Playing frame calls Unfreeze on each one.
    /// </summary>
    private GameObject[] ResetObjs;

    private GameUI GameUI;

    /// <summary>
    /// The objects named SteamLeaderboard, FinishLine, StartPos, CamPivot, Audio_Start and
    /// LoudSpeakerPole must exist in the scene, because their components are read straight from
    /// GameObject.Find.
    /// </summary>
    void Start()
    {
        // Set first because the SaveCode calls and the Iron branch below read Globals.level.
        Globals.level = SceneManager.GetActiveScene().buildIndex;

		transform.GetChild(0).gameObject.SetActive (true);
           
        SLUI = GameObject.Find("SteamLeaderboard").GetComponent<SteamLeaderboardsUI>();
        SaveCode = GetComponent<SaveCode>();
        SaveCode.Load(SceneManager.GetActiveScene().buildIndex);
        SaveCode.SaveCurrentLevel(Globals.level);

        FinishScript = GameObject.Find("FinishLine").GetComponent<Finish>();

        StartPos = GameObject.Find("StartPos").transform;
        CamPivot = GameObject.Find("CamPivot");
        ResetObjs = GameObject.FindGameObjectsWithTag("Reset");

        GameUI = GetComponent<GameUI>();

        GameUI.PauseMenu.GetComponent<Canvas>().enabled = false;
        GameUI.PauseMenu.GetComponent<MenuInteract>().enabled = false;

        Audio_Start = GameObject.Find("Audio_Start").GetComponent<AudioSource>();
        LoudSpeakerAnim = GameObject.Find("LoudSpeakerPole").GetComponent<Animation>();

        // Only assets of type ClothingInfo under the Resources "Clothes" folder are kept.
        ClothingItems = Resources.LoadAll("Clothes", typeof(ClothingInfo)).Cast<ClothingInfo>().ToArray();

        print("Starting Level " + Globals.level + " on Mode '" + Globals.CurrentMode + "'");

        if (PlayerPrefs.GetInt("Options_Leaderboards") == 1)
            {
                // The board name is the scene file name without its extension or its first five
                // characters. For example, "Assets/Scenes/Lvl01Bridge.unity" gives "Lvl01Bridge"
                // and then "Bridge". LevelNameCheck uses the same Substring(5).
                LeaderboardName = Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(SceneManager.GetActiveScene().buildIndex)).Substring(5);
                LeaderboardDownload(LeaderboardName);
            }
      
            timer = (SafeFloat)0f;

            if (Globals.CurrentMode == Mode.MP)
        {
            // Runs from 1 through MpPlayers inclusive, so names must have an entry at index
            // MpPlayers. Index 0 is not printed.
            for (int i = 1; i <= PlayerPrefs.GetInt("MpPlayers"); i++)
                {
                    print("MP player " + i + "/" + PlayerPrefs.GetInt("MpPlayers") + ": " + SaveCode.names[i]);
                }
        }

          
        
        if (Globals.CurrentMode == Mode.Iron)
        {
            // IFlvl counts the levels played in this Iron run. Restart sets it to 0, so here the
            // first level sees 1, writes 0 through SaveIF and reloads.
            Globals.IFlvl++;


            if (Globals.IFlvl == 1)
            {
                SaveCode.SaveIF(Globals.level, 0f);
                SaveCode.Load(Globals.level);
            }

            print("Starting Iron Fella level: " + Globals.IFlvl);
        }

        // LevelCam never calls StartIntro. Level 1 gets no intro either.
        if (Globals.CurrentMode == Mode.LevelCam)
        {
            Fella = GameObject.FindGameObjectWithTag("Player");

            if (Fella != null)
            {
                Destroy(Fella);
            }
        }
        else if (Globals.level > 1)
        {
            StartIntro();
        }

    }

    /// <summary>
    /// Sets Intro, replaces any existing player with a fresh Fella at StartPos and disables the
    /// look-at so the camera does not track during the intro.
    /// </summary>
    public void StartIntro()
    {
        Globals.CurrentState = State.Intro;
        Time.timeScale = 1;

        Fella = GameObject.FindGameObjectWithTag("Player");
        if (Fella != null)
        {
            Destroy(Fella);
        }

        Fella = Instantiate(Resources.Load("Fella", typeof(GameObject))) as GameObject;

        Fella.transform.position = StartPos.position;

        // The body stays kinematic until Startline has counted past 1.5 seconds.
        Fella.GetComponent<Rigidbody>().isKinematic = true;
        SC = Fella.GetComponent<StiltCode>();
        SC.NewStart();

        CamPivot.GetComponentInChildren<CustomLookAt>().enabled = false;
    }

    /// <summary>
    /// Starts a new attempt. It sets the Startline state, respawns the player, reloads save data,
    /// resets the level objects and zeroes starttimer and timer.
    /// </summary>
    public void StartLevel()
    {
        Globals.CurrentState = State.Startline;
        Time.timeScale = 1;

        // Low dead zone for play. PauseGame raises it to 0.5 for menu navigation.
        Globals.device.LeftStickUp.LowerDeadZone = 0.01f;

        Audio_Start.Stop();
        LoudSpeakerAnim.Stop();
        // Clearing these lets the loudspeaker play again and the Playing state unfreeze the reset
        // objects again for this attempt.
        Loudspeakerplayed = false;
        bang = false;

        attempts++;

        // The previous attempt's time is added before the timer is zeroed at the end of this
        // method. A won attempt was already added by Win.
        if (!FinishScript.Finished)
            totalseconds += (float)timer;

        // attempts only rises here; MP resets it for each player (at most 10 attempts), so each
        // of these fires at most once per scene load.
        if (attempts == 25)
            UnlockSteamAchievement("ach_embarrassed");

        if (attempts == 50)
            UnlockSteamAchievement("ach_tiltfella");

        if (Fella != null)
        {
            Destroy(Fella);
        }

        StopCam = false;
        CamPivot.GetComponent<SmoothFollow>().enabled = true;
        CamPivot.GetComponentInChildren<CustomLookAt>().enabled = true;
        // The camera is re-enabled before the new Fella exists. CustomLookAt looks up its target
        // by tag once a player is present.
        CamPivot.GetComponent<SmoothFollow>().ResetCam();

        Fella = Instantiate(Resources.Load("Fella", typeof(GameObject))) as GameObject;

        Fella.transform.position = StartPos.position;

        Fella.GetComponent<Rigidbody>().isKinematic = true;
        SC = Fella.GetComponent<StiltCode>();
        SC.NewStart();

        // Reloads so fields such as bestfinaltime match the save before play.
        SaveCode.Load(Globals.level);

        foreach (GameObject obj in ResetObjs)
        {
            obj.GetComponent<ResetCode>().Reset();
        }

        FinishScript.ResetFinishLine();

        // Zeroing starttimer restarts the 1.5 second countdown at the start line.
        starttimer = 0;
        timer = (SafeFloat)0f;
    }

    /// <summary>
    /// An argument of 1 pauses, and any other value unpauses.
    /// </summary>
    public void PauseGame (int i)
    {
		if (i == 1) { //pause

            Time.timeScale = 0;
            Globals.device.LeftStickUp.LowerDeadZone = 0.5f;

            GameUI.Canvas.GetComponent<Canvas>().enabled = false;
            GameUI.PauseMenu.GetComponent<Canvas>().enabled = true;
            GameUI.PauseMenu.GetComponent<MenuInteract>().enabled = true;
            // -80 dB silences the master group while paused.
            mixerMaster.SetFloat("MasterVol", -80);
            if (!Globals.IsGamepad)
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
            }

            Globals.Pause = true;

        } else { //unpause
            Time.timeScale = 1;

            Globals.device.LeftStickUp.LowerDeadZone = 0.01f;

            GameUI.Canvas.GetComponent<Canvas>().enabled = true;
            GameUI.PauseMenu.GetComponent<Canvas>().enabled = false;
            GameUI.PauseMenu.GetComponent<MenuInteract>().enabled = false;
            // Maps the 0 to 10 volume option to decibels. For example, 10 gives log10(1) * 20 = 0
            // dB, and 5 gives log10(0.5) * 20, about -6 dB.
            mixerMaster.SetFloat("MasterVol", Mathf.Log10(PlayerPrefs.GetInt("Options_Volume") * .1f) * 20);

            Globals.Pause = false;
        }
    }

    void Update()
    {
       
        // The active device is refreshed before any input in this frame is read.
        Globals.device = InputManager.ActiveDevice;

        // Positive when the player has moved toward negative z from the start position.
        if (Fella != null)
            distance = (StartPos.transform.position.z - Fella.transform.position.z);

        if (Globals.CurrentMode == Mode.LevelCam)
        {
            // NextLevel sets levelfinished, so this advances only once after more than 20 seconds.
            if (exittimer > 20 && !levelfinished)
            {
                NextLevel();
            }
            else
                exittimer += Time.deltaTime;
        }

        // && binds tighter than ||, so Speedrun restarts in any state, while Iron restarts only
        // when Lost.
        if ((Globals.device.Action4.WasReleased && Globals.Pause == false) || (Input.GetKeyUp(KeyCode.R) && Globals.Pause == false))
            if (Globals.CurrentMode == Mode.Speedrun || Globals.CurrentMode == Mode.Iron && Globals.CurrentState == State.Lost)
            {
                Restart();
            }
        
            

        // On level 1, Escape leaves for scene 0. Elsewhere it toggles pause, but it cannot unpause
        // while the options panel or a photo camera is open.
        if (Globals.device.CommandWasPressed || Input.GetKeyDown(KeyCode.Escape))
        {
            if (Globals.level == 1)
                ChangeScene(0);
            else
            if (Globals.Pause == false)
                    PauseGame(1);
            
                else
                if (!GameUI.PauseOptionsOpen && PhotoCam == null)
                        PauseGame(0);

        }
		// Toggles the Options_UI preference between 0 and 1, treating a missing key as 1.
		if (Input.GetKey (KeyCode.LeftControl) && Input.GetKeyUp (KeyCode.G)) {
			if (PlayerPrefs.GetInt ("Options_UI", 1) == 0) {
				PlayerPrefs.SetInt ("Options_UI", 1);
			} else {
				PlayerPrefs.SetInt ("Options_UI", 0);
			}
		}


        if (Globals.CurrentState == State.Ready)
        {
                // StartDone makes the start achievement fire once per scene load. An empty ID
                // skips it.
                if (StartDone == false)
                    {
                        if (Globals.CurrentMode == Mode.Speedrun && ach_SP_start != "")
                            UnlockSteamAchievement(ach_SP_start);
                        if (Globals.CurrentMode == Mode.Iron && ach_IF_start != "")
                            UnlockSteamAchievement(ach_IF_start);

                        StartDone = true;
                    }

                // Action1 is tested as held here, while the keys and mouse buttons trigger on
                // release.
                if (Globals.Pause == false && (Globals.device.Action1 || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Mouse0) || Input.GetKeyUp(KeyCode.Mouse1)))
                {
                    StartLevel();
                }
        }
        else if (Globals.CurrentState == State.Startline)
        {

            // The countdown only runs while the camera pivot is within 5 units of the player. The
            // loudspeaker plays once, and after more than 1.5 seconds the body is released and
            // play begins.
            if (Vector3.Distance(CamPivot.transform.position, Fella.transform.position) < 5)
            {
                if (!Loudspeakerplayed)
                {
                    LoudSpeakerAnim.Play();
                    Audio_Start.Play();
                    Loudspeakerplayed = true;
                }

                if (starttimer > 1.5f)
                {
                    Fella.GetComponent<Rigidbody>().isKinematic = false;
                    Globals.CurrentState = State.Playing;
                }

                else
                    starttimer += Time.deltaTime;
            }

          
        }
        else if (Globals.CurrentState == State.Playing)
        {
            // On the first Playing frame of each attempt, the reset objects are unfrozen together.
            if(!bang)
                {
                    foreach (GameObject obj in ResetObjs)
                    {
                        obj.GetComponent<ResetCode>().Unfreeze();
                    }

                    bang = true;
                }


            if (Globals.Pause == false)
            {
                timer = (SafeFloat)((float)timer + Time.deltaTime);
            }


            // Rounds to hundredths. For example, 12.3456 becomes 1234.56, rounds to 1235, then
            // becomes 12.35. Win saves this rounded value.
            stseconds = Mathf.Round((float)timer * 100) / 100;



            // Any collision flagged by StiltCode ends the attempt.
            if (SC.Colliding == true)
            {
                Globals.CurrentState = State.Lost;
            }
        }
        else if (Globals.CurrentState == State.Lost)
        {
            // Clearing all constraints lets the body tumble freely once the attempt is lost.
            Fella.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
           

         
            if (Globals.Pause == false)
            {
                // In Iron a loss ends the run: confirm returns to scene 0, and the return skips
                // the rest of the frame.
                if (Globals.CurrentMode == (Mode.Iron) && (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Return) || Globals.device.Action1.WasReleased))
                {
                    ChangeScene(0);
                    return;
                }
                if (Globals.CurrentMode == Mode.Speedrun)
                {
                    if (Globals.device.Action1.WasPressed || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space))
                        StartLevel();

                    // The hold bar is taken from the button once it shows. Hidden (no skip offered,
                    // or the UI off) it is not found, and the hold works without a bar.
                    if (holdgrad == null && GameObject.Find("btn_Skip") != null)
                    {
                        holdgrad = GameObject.Find("btn_Skip").transform.GetChild(1).GetComponent<RectTransform>();
                    }

                    // && binds before ||. While bestfinaltime is 1000, skipping needs noSkip false
                    // and fewer than 3 skips used. Any other bestfinaltime, or a levelskip entry
                    // of 1 for this level, always allows it. Holding N or Action3 for over 1
                    // second then calls SkipLevel once.
                    if (SaveCode.bestfinaltime == 1000 && noSkip == false && SaveCode.levelskipcount < 3 || SaveCode.bestfinaltime != 1000 || SaveCode.levelskip[Globals.level] == 1)
                    { 
                    if (Input.GetKey(KeyCode.N) || Globals.device.Action3)
                    {
                            if (holdtimer > 1f && skipping == false)
                                SkipLevel();
                            else
                                holdtimer += Time.deltaTime;
                    }
                    else
                    {
                        holdtimer = 0;
                    }
                    }
                }
                // In MP a loss waits for input by MPstate: 2 retries, 3 advances, and 4 needs a
                // hold to leave.
                if (Globals.CurrentMode == Mode.MP && levelfinished == false)
                {
                    if (Globals.device.Action1.WasPressed || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space))
                    {
                        if (MPstate == 2 && attempts !=0)
                            StartLevel();

                        else if (MPstate == 3)
                            NextLevel();
                    }

                    if (MPstate == 4)
                    {
                        if (holdgrad == null && GameObject.Find("btn_MPReturn") != null)
                        {
                            holdgrad = GameObject.Find("btn_MPReturn").transform.GetChild(1).GetComponent<RectTransform>();
                        }

                        if (Globals.device.Action1 || Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.Space))
                        {
                            // Holding for over 1 second in MPstate 4 returns to scene 0, once.
                            if (holdtimer > 1f && skipping == false)
                            {
                                levelfinished = true;
                                ChangeScene(0);
                            }
                            else
                                holdtimer += Time.deltaTime;
                        }
                        else
                        {
                            holdtimer = 0;
                        }
                    }



                    // The first MP attempt, with attempts at 0, starts from Action3 or N instead
                    // of confirm.
                    if ((Globals.device.Action3 || Input.GetKeyUp(KeyCode.N)) && MPstate == 2 && attempts == 0)
                        StartLevel();
                }
            }
        }
        else if (Globals.CurrentState == State.Won)
        {
            if (Globals.Pause == false)
            {
                if (Globals.CurrentMode == Mode.Speedrun)
                {
                    // Sorting toggles only while the leaderboard button is shown.
                    if (Globals.device.Action3.WasPressed && GameUI.btn_Leaderboards.activeSelf || Input.GetKeyDown(KeyCode.L) && GameUI.btn_Leaderboards.activeSelf)
                        LeaderboardSort();
                }

                if (Globals.CurrentMode == Mode.MP && levelfinished == false)
                {
                    // Unlike the Lost case, MPstate 4 here leaves at once without a hold.
                    if (Globals.device.Action1 || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space))
                    {
                        if (MPstate == 2)
                        {
                            StartLevel();
                        }

                        else if (MPstate == 3)
                            NextLevel();

                        else if(MPstate == 4)
                        {
                            levelfinished = true;
                            ChangeScene(0);
                        }
                    }
                }

                


            }
        }
    }



    /// <summary>
    /// Does not load directly. It spawns the FadeToBlack prefab and gives its ScreenFader the build
    /// index. The levelfinished and skipping flags keep callers from spawning several fades.
    /// </summary>
    public void ChangeScene(int s)
    {
        print("changing scene to " + s);
        GameObject fade = Instantiate(Resources.Load("FadeToBlack", typeof(GameObject))) as GameObject;
        fade.GetComponent<ScreenFader>().Destination = s;
    }

    /// <summary>
    /// The skip is written to the save only under the no-best-time condition. In every case
    /// skipping is set and the level advances.
    /// </summary>
    public void SkipLevel()
    {
        if (SaveCode.bestfinaltime == 1000 && noSkip == false && SaveCode.levelskipcount < 3)
            SaveCode.SkipLevel(Globals.level);
        skipping = true;
        NextLevel();
    }

    public void NextLevel()
    {
        levelfinished = true;

        if (Globals.CurrentMode == Mode.Iron)
        {
            print(Globals.IFlvls[(Globals.level + 1)]);
            // IFlvls is indexed by build index. A 0 entry is passed over, at most two in a row, so
            // the array must reach level + 2. On the run's last Iron level (IFlvl has reached
            // IFlvlcount), the next scene is loaded without that check.
            if (Globals.IFlvl == Globals.IFlvlcount)
            {
                ChangeScene(Globals.level + 1);
            }
            else if (Globals.IFlvls[(Globals.level + 1)] == 0 && Globals.IFlvls[(Globals.level + 2)] == 0)
            {
                // For example, on level 5 with IFlvls[6] and IFlvls[7] both 0, this loads scene 8.
                ChangeScene(Globals.level + 3);
            }
            else if (Globals.IFlvls[(Globals.level + 1)] == 0)
            {
                ChangeScene(Globals.level + 2);
            }
            else
            {
                ChangeScene(Globals.level + 1);
            }
        }
        else if (Globals.CurrentMode == Mode.MP)
        {
            // The counter rises before it indexes MPlvls, so it must stay below MPlvls.Length.
            Globals.MPlvl++;
            print("going to level " + Globals.MPlvl + "/" + Globals.MPlvls.Length);
            ChangeScene(Globals.MPlvls[Globals.MPlvl]);
        }
        else
            ChangeScene(SceneManager.GetActiveScene().buildIndex + 1);

    }

    /// <summary>
    /// Speedrun, or MP in MPstate 2, only restarts the attempt. Every other case begins a new Iron
    /// run at scene 2 with IFlvl at 0, which Start then raises to 1.
    /// </summary>
    public void Restart()
    { 
        if (Globals.CurrentMode == Mode.Speedrun || Globals.CurrentMode == Mode.MP && MPstate == 2)
              StartLevel();
        else
        {
            Globals.CurrentMode = Mode.Iron;
            Globals.IFlvl = 0;
            ChangeScene(2);
        }



    }

    public float MaxVelocity = 20;


    /// <summary>
    /// Flips the stored sort between 1 and 2 (missing counts as 1) and downloads again. Iron uses
    /// the "Iron Fella" board.
    /// </summary>
    public void LeaderboardSort()
    {
        if (PlayerPrefs.GetInt("LeaderboardSort", 1) == 1)
            PlayerPrefs.SetInt("LeaderboardSort", 2);
        else
            PlayerPrefs.SetInt("LeaderboardSort", 1);
        if (Globals.CurrentMode == Mode.Iron)
            LeaderboardDownload("Iron Fella");
        else
            LeaderboardDownload(LeaderboardName);
    }

    /// <summary>
    /// Sort 1 downloads the top scores and shows the button's first child. Sort 2 downloads 9
    /// entries around the user and shows the second child. Other values do nothing.
    /// </summary>
    public void LeaderboardDownload(string board)
    {
        if (PlayerPrefs.GetInt("LeaderboardSort", 1) == 1)
        {
            SLUI.DownloadScores(board);

            GameUI.btn_Leaderboards.transform.GetChild(0).gameObject.SetActive(true);
            GameUI.btn_Leaderboards.transform.GetChild(1).gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("LeaderboardSort", 1) == 2)
        {

            SLUI.DownloadScoresAroundUser(board, 9);

            GameUI.btn_Leaderboards.transform.GetChild(0).gameObject.SetActive(false);
            GameUI.btn_Leaderboards.transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    public void LeaderboardShow()
    {
        SLUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// The unlocked state is read into the shared ach_unlockTest field first. Steam is told to set
    /// and store the achievement only if it is not already unlocked.
    /// </summary>
    public void UnlockSteamAchievement(string ID)
    {
        TestAchievement(ID);

        if (ach_unlockTest == false)
        {
            SteamUserStats.SetAchievement(ID);
            SteamUserStats.StoreStats();
        }
    }

    public void TestAchievement(string ID)
    {
        SteamUserStats.GetAchievement(ID, out ach_unlockTest);
        print("achievement " + ID + " achieved already: " + ach_unlockTest);
    }

    public GameObject PhotoCam, PhotoCamPrefab;

    /// <summary>
    /// Mode 1 places the camera 15 units along +x and -z from the player, with yaw -45, so it faces
    /// back toward the player. Mode 0 removes it. The volume changes mirror PauseGame. Fella must
    /// exist for mode 1.
    /// </summary>
    public void PhotoMode (int i)
    {
        if(i == 1)
        { 
            PhotoCam = Instantiate(PhotoCamPrefab);
            PhotoCam.transform.position = new Vector3(Fella.transform.position.x + 15, Fella.transform.position.y, Fella.transform.position.z - 15);
            PhotoCam.transform.eulerAngles = new Vector3(0, -45, 0);

            GameUI.PauseMenu.GetComponent<Canvas>().enabled = false;
            GameUI.PauseMenu.GetComponent<MenuInteract>().enabled = false;
            mixerMaster.SetFloat("MasterVol", Mathf.Log10(PlayerPrefs.GetInt("Options_Volume") * .1f) * 20);
        }
        else if (i == 0)
        {
            Destroy(PhotoCam);
            GameUI.PauseMenu.GetComponent<Canvas>().enabled = true;
            GameUI.PauseMenu.GetComponent<MenuInteract>().enabled = true;
            mixerMaster.SetFloat("MasterVol", -80);
        }
    }

    public AudioMixer mixerMaster;

    public void QuitFromPauseMenu()
    {
        // Steam is stopped before the application quits.
        GetComponent<SteamCode>().StopSteam();
        Application.Quit();
    }

    public static int UnlockedLvl;

    public static bool Inverted;

    private SteamLeaderboardsUI SLUI;

    private string LeaderboardName;

    public SaveCode SaveCode;

    public bool LevelNameCheck()
    {
        // Compares the English name in LInfo at this build index with the scene name minus its
        // first five characters.
        if (GameUI.LInfo[SceneManager.GetActiveScene().buildIndex].GetComponent<LevelInfo>().NameENG == (SceneManager.GetActiveScene().name.Substring(5)))
            return true;
        else
            return false;
    }

    public float distance;
    public SafeFloat timer;
    public float starttimer;
    public float stseconds;
    public float totalseconds;
    public float totalsecondsrounded;

    public int attempts;
    public int winNo;

    private Finish FinishScript;

    /// <summary>
    /// Starts at 1. Update only acts on MPstate values 2, 3 and 4.
    /// </summary>
    public int MPstate = 1;

    /// <summary>
    /// Adds this attempt's time to totalseconds, so StartLevel skips adding it again while the
    /// finish line reports Finished.
    /// </summary>
    public void Win()
    {

        totalseconds += (float)timer;

        print("YOU WIN, in " + timer + " seconds, " + totalseconds + " totalseconds");
        winNo++;

        // Reloads so bestfinaltime and the clothes array reflect the save before the comparisons
        // below.
        SaveCode.Load(Globals.level);

        if (Globals.CurrentMode == Mode.Speedrun)
        {
            if ((float)timer < SaveCode.bestfinaltime)
            {
                SaveCode.SaveLevelTime(Globals.level, stseconds);

                if (PlayerPrefs.GetInt("Options_Leaderboards") == 1)
                {
                    // The upload is in whole milliseconds from the unrounded timer. For example,
                    // 12.3456 seconds gives 12346.
                    SteamLeaderboardsUI.UploadScore(LeaderboardName, Mathf.RoundToInt((float)timer * 1000));
                    LeaderboardDownload(LeaderboardName);
                }
            }

            // Only items not yet owned are unlocked. NewItem marks that at least one was added.
            foreach (int item in Unlocks)
            { //clothing item unlocking
                if (SaveCode.clothes[item] != 1)
                {
                    SaveCode.UnlockItem(item);
                    NewItem = true;
                }
            }

            // Progress only moves forward. For example, with currentLevel 3 on build index 4, it
            // saves 5.
            if (SaveCode.currentLevel < SceneManager.GetActiveScene().buildIndex + 1)
            {
                SaveCode.SaveCurrentLevel(SceneManager.GetActiveScene().buildIndex + 1);
            }

            if(ach_SP_win != "")
            UnlockSteamAchievement(ach_SP_win);
        }

        if (Globals.CurrentMode == Mode.Iron)
        {
            foreach (int item in UnlocksIF)
            {
                if (SaveCode.clothes[item] != 1)
                {
                    SaveCode.UnlockItem(item);
                    NewItem = true;
                }
            }

            // Iron saves the rounded time through SaveIF and then reloads.
            SaveCode.SaveIF(Globals.level, stseconds);
            SaveCode.Load(Globals.level);

            if (ach_IF_win != "")
                UnlockSteamAchievement(ach_IF_win);
        }
    }

    public int[] Unlocks, UnlocksIF;

    public bool NewItem;

    public ClothingInfo[] ClothingItems;

    public bool noSkip;

    private bool Loudspeakerplayed;
    private bool bang;

    private float exittimer;

    public string ach_SP_start, ach_SP_win, ach_IF_start, ach_IF_win;

    public bool ach_unlockTest;

    /// <summary>
    /// Shared by the Speedrun skip hold and the MP return hold. Releasing the button resets it.
    /// </summary>
    public float holdtimer;

    public RectTransform holdgrad;

    /// <summary>
    /// Both are one-way within a scene load. They keep a skip or a scene change from firing twice.
    /// </summary>
    private bool skipping, levelfinished;

    private bool StartDone;

}
