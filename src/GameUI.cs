/*
 * Drives the in-game HUD and the result screens for three modes: Normal, Iron and MP
 * (multiplayer). Update reads Globals.CurrentState every frame and rebuilds the matching screen:
 * level name on the start menu, live timers while on the start line or playing, and delayed result
 * screens after a loss or a win. Each state branch first calls HideAll and then turns its own
 * widgets back on. Several widgets' activeSelf values double as "already done" flags, and
 * endtimer, endfadetimer and endsoundplayed carry timing across frames. In MP mode, MPNext moves
 * play through each player's attempts, and MPEnd picks the level or match winner from shared
 * per-player arrays and Globals.MPWinner.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using InControl;

public class GameUI : MonoBehaviour
{
    /// <summary>
    /// Sibling CurrentLevel component. It holds the save data (SaveCode), the level timers, attempt
    /// counts and the MP state that this HUD reads and writes.
    /// </summary>
    private CurrentLevel CL;
    /// <summary>
    /// HUD texts assigned in the Inspector and addressed by index. The code uses 2 for the running
    /// time, 4 for the best time, 5 for the headline, 6 for result details, 9 for the MP player
    /// label and 11 for the MP attempt count. HideAll deactivates every entry.
    /// </summary>
    public Text[] txts;
    /// <summary>
    /// Seconds spent on the current result screen. A loss waits for 1 and a win for 2 before moving
    /// on, and a confirm press jumps straight to the threshold. The start line resets it to 0.
    /// </summary>
    private float endtimer;
    /// <summary>
    /// Blur radius fed to the frosted background after a win. It rises by 5 per second until it
    /// reaches at least 5.
    /// </summary>
    private float endfadetimer;
    /// <summary>
    /// Set once a result screen has played its sound (PlayEndSound). HideAll leaves it alone, so
    /// hiding the UI (which runs HideAll every frame) does not replay the sound.
    /// </summary>
    private bool endsoundplayed;
    public Image FrostedBG;
    /// <summary>
    /// Level prefabs loaded from Resources/Levels. They are indexed by scene build index to find
    /// each level's LevelInfo.
    /// </summary>
    public GameObject[] LInfo;
    private int totallevels;
    public GameObject Canvas;
    public GameObject PauseMenu;
    public GameObject NewItem;
    public Text[] NewItemText;
    private ClothingInfo UnlockedInfo;

    private GameObject UI_BG;
    private GameObject btn_Retry;
    private GameObject btn_Skip;
    private GameObject btn_SkipNotice;
    private GameObject Text_AlreadySkipped;
    private GameObject Text_AlreadyCompleted;
    private Text Text_Levelskips;
    public GameObject btn_Leaderboards;
    private GameObject Leaderboards;
    private GameObject btn_Next;
    private GameObject btn_Start;
    private GameObject TimeBox;
    /// <summary>
    /// Set only through PauseOptions. This class stores it but never reads it.
    /// </summary>
    public bool PauseOptionsOpen;
    private AudioSource Audio_GameOver;

    private GameObject IronFella;
    private GameObject IFpath;
    private GameObject IFfail;
    private RectTransform IFprogress;
    private Text IFtime;
    private Text IFstats;
    private string IFfinal;
    private AudioSource IF_Audio_fail;
    private AudioSource IF_Audio_continue;
    private AudioSource IF_Audio_win;
    
    private GameObject MP;
    /// <summary>
    /// Fastest MP finish time on this level. It starts at 10000 so that any real finish time in
    /// MPNext is lower and claims the win.
    /// </summary>
    private float MPbesttime = 10000;
    /// <summary>
    /// Farthest MP distance seen by MPEnd. It starts at 0, so a player only becomes the distance
    /// winner with a distance above zero.
    /// </summary>
    private float MPbestdistance;
    /// <summary>
    /// Best distance per player, indexed from 1 to MpPlayers. Slot 0 is unused, which is why the
    /// array has MpPlayers + 1 entries.
    /// </summary>
    private float[] MPplayerdistance;
    /// <summary>
    /// Finish time per player, stored as timer × 100 and indexed like MPplayerdistance. A 0 means
    /// the player did not finish, and MPEnd shows that as DNF.
    /// </summary>
    private float[] MPplayerendtime;
    private Text MPStats;
    private string MPstring;
    /// <summary>
    /// Match winners found by MPEnd. Start adds a placeholder 0, so real winners begin at index 1
    /// and a Count above 2 means a tie.
    /// </summary>
    private List<int> MPwinnerIndex = new List<int>();
    private GameObject Text_MP_LevelWinner;
    private GameObject Text_MP_MatchWinner;
    private GameObject Text_MP_StatsHeader;
    private GameObject btn_MPNextAttempt;
    private GameObject btn_MPNextPlayer;
    private GameObject btn_MPNextLevel;
    private GameObject btn_MPReturn;
    public GameObject MPDistTag;
    /// <summary>
    /// One distance marker per player, created on demand by MPSetTag and reused afterwards.
    /// </summary>
    private GameObject[] MPTag;
    private string MPWinnerstring;
    /// <summary>
    /// When true, Update calls HideAll after all state handling, so nothing from that frame stays
    /// visible.
    /// </summary>
    private bool GUIhidden;
    void Start()
    {
        // LInfo comes from Resources and is indexed by build index. The state branches in Update
        // rely on every lookup in this method having succeeded.
        CL = GetComponent<CurrentLevel>();
        LInfo = Resources.LoadAll("Levels", typeof(GameObject)).Cast<GameObject>().ToArray();
        
        totallevels = SceneManager.sceneCountInBuildSettings - 2;

        // GameObject.Find only returns active objects. These lookups therefore have to run while
        // every widget is still active, before anything here or in HideAll switches them off.
        UI_BG = GameObject.Find("UI_BG");
        btn_Retry = GameObject.Find("btn_Retry");
        btn_Skip = GameObject.Find("btn_Skip");
        btn_SkipNotice = GameObject.Find("btn_SkipNotice");
        Text_AlreadySkipped = GameObject.Find("Text_AlreadySkipped");
        Text_AlreadyCompleted = GameObject.Find("Text_AlreadyCompleted");
        Text_Levelskips = GameObject.Find("Text_Levelskips").GetComponent<Text>();
        btn_Leaderboards = GameObject.Find("btn_Leaderboards");
        btn_Next = GameObject.Find("btn_Next");
        btn_Start = GameObject.Find("btn_Start");
        Leaderboards = GameObject.Find("SteamLeaderboard");
        TimeBox = GameObject.Find("TimeBox");
        Audio_GameOver = GameObject.Find("Audio_GameOver").GetComponent<AudioSource>();

        IronFella = GameObject.Find("IronFella");
        IFpath = GameObject.Find("Text_IF_Path");
        IFfail = GameObject.Find("Text_IF_Fail");
        IFprogress = GameObject.Find("Progress").GetComponent<RectTransform>();
        IFtime = GameObject.Find("Text_IF_Time").GetComponent<Text>();
        IFstats = GameObject.Find("Text_IF_Stats").GetComponent<Text>();
        IF_Audio_fail = GameObject.Find("IF_Audio_fail").GetComponent<AudioSource>();
        IF_Audio_continue  = GameObject.Find("IF_Audio_continue").GetComponent<AudioSource>();
        IF_Audio_win = GameObject.Find("IF_Audio_win").GetComponent<AudioSource>();

        // Progress bar width is levels done over level count, scaled to 380 px. For example, level
        // 3 of 10 gives 0.3 × 380 = 114 px, at a fixed height of 20.
        IFprogress.sizeDelta = new Vector2((Mathf.Round(Globals.IFlvl) / Mathf.Round(Globals.IFlvlcount)) * 380, 20);
        
        
        MP = GameObject.Find("MP");
        // Both per-player arrays get MpPlayers + 1 slots so that player numbers 1 to MpPlayers
        // index them directly.
        MPplayerdistance = new float[PlayerPrefs.GetInt("MpPlayers") + 1];
        MPplayerendtime = new float[PlayerPrefs.GetInt("MpPlayers") + 1];
        Text_MP_LevelWinner = GameObject.Find("Text_MP_LevelWinner");
        Text_MP_MatchWinner = GameObject.Find("Text_MP_MatchWinner");
        btn_MPNextAttempt = GameObject.Find("btn_MPNextAttempt");
        btn_MPNextPlayer = GameObject.Find("btn_MPNextPlayer");
        btn_MPNextLevel = GameObject.Find("btn_MPNextLevel");
        btn_MPReturn = GameObject.Find("btn_MPReturn");
        // The MP panel's children are looked up first and only then is the panel hidden. MPEnd
        // turns it back on before calling Find on its children again.
        MPStats = GameObject.Find("Text_MP_Stats").GetComponent<Text>();
        MP.SetActive(false);
        
        if (Globals.CurrentMode == Mode.MP)
        {
            // MP play starts with player 1. MPTag gets one slot per player, and MPwinnerIndex gets
            // its placeholder 0.
            Globals.Player = 1;
            MPTag = new GameObject[PlayerPrefs.GetInt("MpPlayers") + 1];
            MPwinnerIndex.Add(0);
        }
        
        
    }

    // Update is called once per frame
    void Update()
    {
        // Start menu: shows the level name and the start button. The cursor is free, and it is
        // visible only for mouse users without a photo camera.
        if (Globals.CurrentState == State.Startmenu)
        {
            HideAll();
            txts[5].gameObject.SetActive(true);
            TimeBox.SetActive(true);
            
            // A scene whose build index has a LevelInfo prefab shows its localized name. For a
            // language not listed, txts[5] keeps whatever text it already had.
            if (SceneManager.GetActiveScene().buildIndex < LInfo.Length)
            {
                
                if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                {
                    txts[5].text = LInfo[SceneManager.GetActiveScene().buildIndex].GetComponent<LevelInfo>().NameENG;
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                {
                    txts[5].text = LInfo[SceneManager.GetActiveScene().buildIndex].GetComponent<LevelInfo>().NameSWE;
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                {
                    txts[5].text = LInfo[SceneManager.GetActiveScene().buildIndex].GetComponent<LevelInfo>().NameFIN;
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                {
                    txts[5].text = LInfo[SceneManager.GetActiveScene().buildIndex].GetComponent<LevelInfo>().NameKOR;
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                {
                    txts[5].text = LInfo[SceneManager.GetActiveScene().buildIndex].GetComponent<LevelInfo>().NameCHI;
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                {
                    txts[5].text = LInfo[SceneManager.GetActiveScene().buildIndex].GetComponent<LevelInfo>().NameFRA;
                }
            }
            else
            {
                // Scenes beyond the LevelInfo list show their scene name minus its first five
                // characters. The name must be at least five characters long.
                txts[5].text = SceneManager.GetActiveScene().name.Substring(5);
            }
            
            btn_Start.SetActive(true);
            if (!Globals.IsGamepad && CL.PhotoCam == null)
            {
                Cursor.visible = true;
            }
            else
            {
                Cursor.visible = false;
            }

            Cursor.lockState = CursorLockMode.None;
        }
        else if (Globals.CurrentState == State.Startline)
        {
            if ((Globals.Pause && !Globals.IsGamepad && CL.PhotoCam == null) || PlayerPrefs.HasKey("CursorVis"))
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
            }
            else
            {
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;
            }

            // Both timers and the sound flag are reset on every start-line frame, so each result
            // screen begins its delay and blur fade from zero and plays its sound once.
            endtimer = 0;
            endfadetimer = 0;
            endsoundplayed = false;
            HideAll();
            UI_BG.SetActive(true);
            txts[1].gameObject.SetActive(true);
            txts[2].gameObject.SetActive(true);
            if (Globals.CurrentMode == Mode.Normal)
            {
                // Normal mode clears the time text on the start line and shows the best-time label
                // and value.
                txts[2].text = "";
                txts[3].gameObject.SetActive(true);
                txts[4].gameObject.SetActive(true);
            }

            if (Globals.CurrentMode == Mode.Iron)
            {
                // Iron mode widens the time box to 250×60 and shows the run time built up over
                // earlier levels.
                TimeBox.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(250, 60);
                txts[2].text = CL.SaveCode.IF_time.ToString("0.00") + "s";
            }

            if (Globals.CurrentMode == Mode.MP)
            {
                // Setting MPstate to 1 here arms the loss and win branches. They call MPNext only
                // while MPstate is 1, and MPNext moves it on to 2.
                CL.MPstate = 1;
                txts[2].text = CL.stseconds.ToString("0.00") + "s";
                txts[8].gameObject.SetActive(true);
                txts[9].gameObject.SetActive(true);
                txts[10].gameObject.SetActive(true);
                txts[11].gameObject.SetActive(true);
                // Player label, for example "name (2/4)" for the second of four players. The next
                // line shows attempts used out of MpAttempts.
                txts[9].text = CL.SaveCode.names[Globals.Player] + " (" + Globals.Player + "/" + PlayerPrefs.GetInt("MpPlayers") + ")";
                txts[11].text = CL.attempts + "/" + PlayerPrefs.GetInt("MpAttempts");
            }
            TimeBox.SetActive(true);
            // A best time of exactly 1000 marks a level with no recorded finish and is shown as
            // "-".
            if (CL.SaveCode.bestfinaltime == 1000.0f)
            {
                txts[4].text = "-";
            }
            else
            {
                txts[4].text = CL.SaveCode.bestfinaltime.ToString("0.00") + "s";
            }
            
        }
        else if (Globals.CurrentState == State.Playing)
        {
            if ((Globals.Pause && !Globals.IsGamepad && CL.PhotoCam == null) || PlayerPrefs.HasKey("CursorVis"))
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
            }
            else
            {
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;
            }
            HideAll();
            UI_BG.SetActive(true);
            txts[1].gameObject.SetActive(true);
            txts[2].gameObject.SetActive(true);
            if (Globals.CurrentMode == Mode.Normal)
            {
                txts[2].text = (CL.stseconds.ToString("0.00")) + "s";
                txts[3].gameObject.SetActive(true);
                txts[4].gameObject.SetActive(true);
            }

            if (Globals.CurrentMode == Mode.Iron)
            {
                // Iron mode shows the total run time, carried-over IF_time plus this level's
                // seconds. For example, 42.50 + 3.25 is shown as "45.75s".
                txts[2].text = (CL.SaveCode.IF_time + CL.stseconds).ToString("0.00") + "s";
            }

            if (Globals.CurrentMode == Mode.MP)
            {
                txts[2].text = (CL.stseconds.ToString("0.00")) + "s";
                txts[8].gameObject.SetActive(true);
                txts[9].gameObject.SetActive(true);
                txts[10].gameObject.SetActive(true);
                txts[11].gameObject.SetActive(true);
                txts[9].text = CL.SaveCode.names[Globals.Player] + " (" + Globals.Player + "/" + PlayerPrefs.GetInt("MpPlayers") + ")";
                txts[11].text = CL.attempts + "/" + PlayerPrefs.GetInt("MpAttempts");
            }
            TimeBox.SetActive(true);
            if (CL.SaveCode.bestfinaltime == 1000.0f)
            {
                txts[4].text = "-";
            }
            else
            {
                txts[4].text = CL.SaveCode.bestfinaltime.ToString("0.00") + "s";
            }
        }
        else if (Globals.CurrentState == State.Lost)
        {
            if (!Globals.IsGamepad && CL.PhotoCam == null && endtimer >= 1)
            {
                Cursor.visible = true;
            }
            else
            {
                Cursor.visible = false;
            }
            Cursor.lockState = CursorLockMode.None;
            // MP loss: waits one second, or until a confirm press, and then calls MPNext once.
            // MPNext sets MPstate to 2, so later frames skip this block.
            if (Globals.CurrentMode == Mode.MP && CL.MPstate == 1)
            {
                if (endtimer < 1)
                {
                    endtimer += Time.deltaTime;
                    if (Globals.device.Action1.WasPressed || (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space)))
                    {
                        endtimer = 1; 
                    }
                }
                else
                {
                    
                    MPNext();
                }
            }
            // The time box is active only on the first lost frame, so HideAll clears the gameplay
            // HUD once. Later frames keep the result widgets this branch turns on.
            if (TimeBox.activeSelf)
            {
                HideAll();
            }
            if (Globals.CurrentMode == Mode.Normal)
            {
                // Normal mode needs no delay. Forcing endtimer to 1 makes the cursor condition
                // above true from the next frame.
                endtimer = 1;
                // The retry button comes back whenever it was hidden; the game-over sound plays
                // only once per loss.
                if (!btn_Retry.activeSelf)
                {
                    btn_Retry.SetActive(true);
                    PlayEndSound(Audio_GameOver);
                }
                txts[5].gameObject.SetActive(true);
                if (Globals.CurrentMode == Mode.Normal)
                {
                    if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                    {
                        txts[5].text = "GAME OVER";
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                    {
                        txts[5].text = "GAME OVER";
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                    {
                        txts[5].text = "EPÄONNISTUIT!";
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                    {
                        txts[5].text = "게임 종료";
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                    {
                        txts[5].text = "游戏结束";
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                    {
                        txts[5].text = "GAME OVER";
                    }
                }

                // Skip options appear only when the level allows skipping. An unfinished level
                // (best time 1000) offers a skip: marked as already skipped if levelskip for this
                // build index is 1, with the used count shown while fewer than 3 skips are used,
                // and otherwise only the skip notice. A finished level shows the skip button with
                // the "already completed" text.
                if (!CL.noSkip)
                {if (CL.SaveCode.bestfinaltime == 1000.0f)
                    {
                        if (CL.SaveCode.levelskip[SceneManager.GetActiveScene().buildIndex] == 1)
                        {
                            btn_Skip.SetActive(true);
                            Text_AlreadySkipped.SetActive(true);
                            Text_Levelskips.text = " ";
                        }
                        else if (CL.SaveCode.levelskipcount < 3)
                        {
                            btn_Skip.SetActive(true);
                            if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                            {
                                Text_Levelskips.text = "Used Level Skips: " + CL.SaveCode.levelskipcount.ToString() + "/3";
                            }
                            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                            {
                                Text_Levelskips.text = "Använda nivåskippar: " + CL.SaveCode.levelskipcount.ToString() + "/3";
                            }
                            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                            {
                                Text_Levelskips.text = "Kentän skippauksia käytetty: " + CL.SaveCode.levelskipcount.ToString() + "/3";
                            }
                            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                            {
                                Text_Levelskips.text = "레벨 스킵 횟수:  " + CL.SaveCode.levelskipcount.ToString() + "/3";
                            }
                            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                            {
                                Text_Levelskips.text = "已用关卡跳过次数： " + CL.SaveCode.levelskipcount.ToString() + "/3";
                            }
                            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                            {
                                Text_Levelskips.text = "Niveaux ignorés: " + CL.SaveCode.levelskipcount.ToString() + "/3";
                            }
                        }
                        else
                        {
                            btn_SkipNotice.SetActive(true);
                        }
                    
                    }
                    else
                    {
                        btn_Skip.SetActive(true);
                        Text_AlreadyCompleted.SetActive(true);
                        Text_Levelskips.text = " ";
                        IFtime.gameObject.SetActive(false);
                    }
                }
            }

            if (Globals.CurrentMode == Mode.Iron)
            {
                // IFfail acts as a done flag. Once it is shown, the endurance failure screen is
                // not rebuilt while it stays shown, and its sound is played only once.
                if (!IFfail.activeSelf)
                {
                    // Iron fail screen waits one second, then shows the run summary: the final
                    // string, levels reached as x/count, and this level's seconds. It offers retry
                    // and return.
                    if (endtimer < 1)
                    {
                        print("Iron Fella fail");
                        endtimer += Time.deltaTime;
                    }
                    else
                    {
                        IronFella.SetActive(true);
                        IFfail.SetActive(true);
                        IFtime.gameObject.SetActive(false);
                        IFstats.text = CL.SaveCode.IF_finalstring + "\n" + Globals.IFlvl + "/" + Globals.IFlvlcount + "\n" + CL.stseconds;
                        PlayEndSound(IF_Audio_fail);
                        btn_Retry.SetActive(true);
                        btn_MPReturn.SetActive(true);
                    }
                }
            }
        }
        else if (Globals.CurrentState == State.Won)
        {
            if (!Globals.IsGamepad && CL.PhotoCam == null && endtimer >= 2)
            {
                Cursor.visible = true;
            }
            else
            {
                Cursor.visible = false;
            }
            Cursor.lockState = CursorLockMode.None;
            // MP win: waits two seconds, or until a confirm or mouse press, and then calls MPNext
            // once. MPNext sets MPstate to 2.
            if (Globals.CurrentMode == Mode.MP && CL.MPstate == 1)
            {
                if (endtimer < 2)
                {
                    endtimer += Time.deltaTime;
                    

                    if (Globals.device.Action1.WasPressed || (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space) || Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Mouse1)))
                    {
                        endtimer = 2;
                    }
                }
                else
                {
                    
                    MPNext();
                }
            }
            if (Globals.CurrentMode == Mode.Normal || Globals.CurrentMode == Mode.Iron)
            {
                // For the first two seconds of a Normal or Iron win, the headline and details are
                // shown. Iron sets only the headline here.
                if (endtimer < 2)
                {
                TimeBox.SetActive(false);
                
                txts[5].gameObject.SetActive(true);
                txts[6].gameObject.SetActive(true);
                if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                {
                    txts[5].text = "WELL DONE!";
                    if (Globals.CurrentMode == Mode.Normal)
                    {
                        // When winNo is above 1, only the time is shown. Otherwise the details add
                        // the attempt count and the total seconds.
                        if (CL.winNo > 1)
                        {
                            txts[6].text = "You completed the level in:\n" + CL.stseconds.ToString("0.00") + " Seconds";
                        }
                        else
                        {
                            txts[6].text = "You completed the level in:\n" + CL.stseconds.ToString("0.00") + " Seconds\n" + CL.attempts + " Attempts \n" + CL.totalseconds.ToString("0.00") + " Total Seconds";
                        }
                    }
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                {
                    txts[5].text = "BRA GJORT!";
                    if (Globals.CurrentMode == Mode.Normal)
                    {
                        if (CL.winNo > 1)
                        {
                            txts[6].text = "Du klarade av nivån i:\n" + CL.stseconds.ToString("0.00") + " Sekunder";
                        }
                        else
                        {
                            txts[6].text = "Du klarade av nivån i:\n" + CL.stseconds.ToString("0.00") + " Sekunder\n" + CL.attempts + " Försök \n" + CL.totalseconds.ToString("0.00") + " Totala sekunder";
                        }
                    }
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                {
                    txts[5].text = "HIENOSTI SUORITETTU!";
                    if (Globals.CurrentMode == Mode.Normal)
                    {
                        if (CL.winNo > 1)
                        {
                            txts[6].text = "Suoritit kentän:\n" + CL.stseconds.ToString("0.00") + " Sekunnissa";
                        }
                        else
                        {
                            txts[6].text = "Suoritit kentän:\n" + CL.stseconds.ToString("0.00") + " Sekunnissa\n" + CL.attempts + " Yrityksellä \n" + CL.totalseconds.ToString("0.00") + " Kokonaissekunnit";
                        }
                    }
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                {
                    txts[5].text = "잘했습니다!";
                    if (Globals.CurrentMode == Mode.Normal)
                    {
                        if (CL.winNo > 1)
                        {
                            txts[6].text = "레벨 완료 기록:\n" + CL.stseconds.ToString("0.00") + " 초";
                        }
                        else
                        {
                            txts[6].text = "레벨 완료 기록:\n" + CL.stseconds.ToString("0.00") + " 초\n" + CL.attempts + " 횟수 \n" + CL.totalseconds.ToString("0.00") + " 총 소요 시간";
                        }
                    }
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                {
                    txts[5].text = "干得好！";
                    if (Globals.CurrentMode == Mode.Normal)
                    {
                        if (CL.winNo > 1)
                        {
                            txts[6].text = "你完成了关卡：\n" + CL.stseconds.ToString("0.00") + " 秒";
                        }
                        else
                        {
                            txts[6].text = "你完成了关卡：\n" + CL.stseconds.ToString("0.00") + " 秒\n" + CL.attempts + " 次尝试 \n" + CL.totalseconds.ToString("0.00") + " 秒（总计）";
                        }
                    }
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                {
                    txts[5].text = "BIEN JOUÉ !";
                    if (Globals.CurrentMode == Mode.Normal)
                    {
                        if (CL.winNo > 1)
                        {
                            txts[6].text = "Vous avez fini le niveau en:\n" + CL.stseconds.ToString("0.00") + " Secondes";
                        }
                        else
                        {
                            txts[6].text = "Vous avez fini le niveau en:\n" + CL.stseconds.ToString("0.00") + " Secondes\n" + CL.attempts + " Tentatives \n" + CL.totalseconds.ToString("0.00") + " Secondes (total)";
                        }
                    }
                }
                // Time advances the two-second phase. A confirm press ends it at once by setting
                // endtimer to exactly 2.
                endtimer += Time.deltaTime;
                    if (Globals.device.Action1.WasPressed || (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space) || Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Mouse1)))
                    {
                        endtimer = 2;
                    }
                }
                else
                {
                    // After two seconds, the frosted background blurs in. Its radius grows by 5
                    // per second, for example about 0.083 per frame at 60 fps, and stops once it
                    // reaches 5.
                    FrostedBG.enabled = true;
                    if (endfadetimer < 5)
                    {
                        endfadetimer += Time.deltaTime * 5;
                        FrostedBG.material.SetFloat("_Radius", endfadetimer);
                    }
                    
                    // Because && binds tighter than ||, this is true when CL.NewItem is set in
                    // Normal or Iron mode. While it holds, the unlock popup is shown instead of
                    // the result buttons.
                    if (CL.NewItem && Globals.CurrentMode == Mode.Normal || CL.NewItem && Globals.CurrentMode == Mode.Iron)
                    {
                        // The popup is filled only on the frame it opens. Its active state keeps
                        // later frames from redoing the lookup.
                        if (!NewItem.activeSelf)
                        {
                            if (Globals.CurrentMode == Mode.Normal)
                            {
                                // Finds the ClothingInfo whose ItemNum equals the first unlock for
                                // this mode: Unlocks in Normal, UnlocksIF in Iron. If none
                                // matches, UnlockedInfo keeps its earlier value.
                                foreach (ClothingInfo i in CL.ClothingItems)
                                {
                                    if (i.ItemNum == CL.Unlocks[0])
                                    {
                                        UnlockedInfo = i;
                                        break;
                                    }
                                }
                            }

                            if (Globals.CurrentMode == Mode.Iron)
                            {
                                foreach (ClothingInfo i in CL.ClothingItems)
                                {
                                    if (i.ItemNum == CL.UnlocksIF[0])
                                    {
                                        UnlockedInfo = i;
                                        break;
                                    }
                                }
                            }
                            
                            print("new item");
                            NewItem.SetActive(true);
                            // Popup children by index: 1 is the item image, 2 the localized name
                            // and 3 the localized description.
                            if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                            {
                                NewItem.transform.GetChild(2).GetComponent<Text>().text = UnlockedInfo.NameENG;
                                NewItem.transform.GetChild(3).GetComponent<Text>().text = UnlockedInfo.InfoENG;
                            }
                            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                            {
                                NewItem.transform.GetChild(2).GetComponent<Text>().text = UnlockedInfo.NameSWE;
                                NewItem.transform.GetChild(3).GetComponent<Text>().text = UnlockedInfo.InfoSWE;
                            }                        
                            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                            {
                                NewItem.transform.GetChild(2).GetComponent<Text>().text = UnlockedInfo.NameFIN;
                                NewItem.transform.GetChild(3).GetComponent<Text>().text = UnlockedInfo.InfoFIN;
                            }
                            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                            {
                                NewItem.transform.GetChild(2).GetComponent<Text>().text = UnlockedInfo.NameKOR;
                                NewItem.transform.GetChild(3).GetComponent<Text>().text = UnlockedInfo.InfoKOR;
                            }
                            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                            {
                                NewItem.transform.GetChild(2).GetComponent<Text>().text = UnlockedInfo.NameCHI;
                                NewItem.transform.GetChild(3).GetComponent<Text>().text = UnlockedInfo.InfoCHI;
                            }
                            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                            {
                                NewItem.transform.GetChild(2).GetComponent<Text>().text = UnlockedInfo.NameFRA;
                                NewItem.transform.GetChild(3).GetComponent<Text>().text = UnlockedInfo.InfoFRA;
                            }
                            NewItem.transform.GetChild(1).GetComponent<Image>().sprite = UnlockedInfo.Img;
                        }
                        // Action3 or N wears the item, while Action1, Return or Space just closes
                        // the popup. Both clear CL.NewItem, so the next frame takes the
                        // result-button path.
                        if (Globals.device.Action3.WasPressed ||(Input.GetKeyUp(KeyCode.N)))
                        {
                            NewItemClose(1);
                        }
                        if (Globals.device.Action1.WasPressed ||(Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Space)))
                        {
                            NewItemClose(0);
                        }
                    }
                    else
                    {
                        // A confirm press goes to the next level, but not while paused.
                        if ((Input.GetKeyDown(KeyCode.Space) && !Globals.Pause) || (Input.GetKeyDown(KeyCode.Return) && !Globals.Pause) || (Globals.device.Action1.WasPressed && !Globals.Pause))
                        {
                            CL.NextLevel();
                        }
                        // btn_Next acts as a done flag, so the result buttons are set up only once
                        // while they stay shown, and the sound is played only once.
                        if (!btn_Next.activeSelf)
                        {
                            btn_Next.SetActive(true);
                            if (Globals.CurrentMode == Mode.Normal)
                            {
                                btn_Retry.SetActive(true);
                                // The leaderboard opens only when the build index is not 1 and the
                                // Options_Leaderboards preference is 1.
                                if (SceneManager.GetActiveScene().buildIndex != 1 && PlayerPrefs.GetInt("Options_Leaderboards") == 1)
                                {
                                    CL.LeaderboardShow();
                                    btn_Leaderboards.SetActive(true);
                                }
                            }

                            if (Globals.CurrentMode == Mode.Iron)
                            {
                                print("Iron Fella win");
                                txts[5].gameObject.SetActive(false);
                                txts[6].gameObject.SetActive(false);
                                // The progress bar is recomputed with the same ratio as in Start.
                                // Iron results then show the accumulated time and the run summary
                                // instead of the win texts.
                                IFprogress.sizeDelta = new Vector2((Mathf.Round(Globals.IFlvl) / Mathf.Round(Globals.IFlvlcount)) * 380, 20);
                                IronFella.SetActive(true);
                                IFpath.SetActive(true);
                                IFtime.text = CL.SaveCode.IF_time.ToString();
                                IFstats.text = CL.SaveCode.IF_finalstring+"\n"+Globals.IFlvl+"/"+Globals.IFlvlcount+"\n"+ CL.stseconds;
                                PlayEndSound(IF_Audio_continue);
                            }
                        }
                    }
                    
                }
            }
        }
        else if (Globals.CurrentState == State.Other)
        {
            HideAll();
        }
        
        
        
        // Hold bar width is 250 × holdtimer, clamped to 0–250. For example, a holdtimer of 0.4
        // gives 100, and 1.2 gives 250.
        if (CL.holdgrad != null)
        {
            CL.holdgrad.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Clamp(250 * CL.holdtimer, 0, 250));
        }

        if (GUIhidden)
        {
            HideAll();
        }

        // With the Options_UI preference at 0 (it defaults to 1), everything is hidden at the end
        // of every frame. This also closes any open unlock popup through HideAll.
        if (PlayerPrefs.GetInt("Options_UI", 1) == 0)
        {
            HideAll();
        }
    }

    /// <summary>
    /// Handles the end of one MP attempt and is called once per attempt from Update's loss or win
    /// branch. It records the player's result and then decides between another attempt, the next
    /// player and MPEnd. Setting MPstate to 2 first stops Update from calling it again.
    /// </summary>
    public void MPNext()
    {
        CL.MPstate = 2;
        TimeBox.SetActive(false);
        txts[5].gameObject.SetActive(true);
        txts[6].gameObject.SetActive(true);
        txts[5].text = "";
        if (Globals.CurrentState == State.Lost)
        {
            // A new personal best distance moves this player's marker to the crash point before
            // the distance is stored.
            if (CL.distance > MPplayerdistance[Globals.Player])
            {
                MPSetTag();
            MPplayerdistance[Globals.Player] = CL.distance;
            }
            // Once the player has used all MpAttempts, play passes to the next player with
            // attempts reset. After the last player, the level ends.
            if (CL.attempts == PlayerPrefs.GetInt("MpAttempts"))
            {
                if (Globals.Player < PlayerPrefs.GetInt("MpPlayers"))
                {
                    Globals.Player++;
                    CL.attempts = 0;
                    if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                    {
                        txts[5].text = "NEXT PLAYER: " + CL.SaveCode.names[Globals.Player];
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                    {
                        txts[5].text = "NÄSTA SPELARE: " + CL.SaveCode.names[Globals.Player];
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                    {
                        txts[5].text = "SEURAAVA PELAAJA: " + CL.SaveCode.names[Globals.Player];
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                    {
                        txts[5].text = "다음 플레이어: " + CL.SaveCode.names[Globals.Player];
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                    {
                        txts[5].text = "下名玩家: " + CL.SaveCode.names[Globals.Player];
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                    {
                        txts[5].text = "JOUEUR SUIVANT: " + CL.SaveCode.names[Globals.Player];
                    }

                    btn_MPNextPlayer.SetActive(true);
                }
                else
                {
                    MPEnd();
                }
            }
            else
            {
                // Example: with MpAttempts at 3 after the first attempt, 3 − 1 = 2 attempts are
                // shown as left.
                int attemptsLeft = PlayerPrefs.GetInt("MpAttempts") - CL.attempts;
                if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                {
                    txts[5].text = "ATTEMPTS LEFT: " + attemptsLeft;
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                {
                    txts[5].text = "FÖRSÖK KVAR: " + attemptsLeft;
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                {
                    txts[5].text = "YRITYKSIÄ JÄLJELLÄ: " + attemptsLeft;
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                {
                    txts[5].text = "속성 왼쪽: " + attemptsLeft;
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                {
                    txts[5].text = "尝试向左: " + attemptsLeft;
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                {
                    txts[5].text = "TENTATIVES RESTANTES: " + attemptsLeft;
                }

                btn_MPNextAttempt.SetActive(true);
            }
        }

        if (Globals.CurrentState == State.Won)
        {
            // The finish time is stored ×100 for display. The level winner is the player with the
            // lowest timer, and a later equal time does not take the win.
            MPplayerendtime[Globals.Player] = (float)CL.timer * 100;
            if ((float)CL.timer < MPbesttime)
            {
                MPbesttime = (float)CL.timer;
                Globals.MPWinner[Globals.level] = Globals.Player;
            }
            // A finish ends that player's turn straight away, whatever attempts remain.
            if (Globals.Player < PlayerPrefs.GetInt("MpPlayers"))
            {
                Globals.Player++;
                CL.attempts = 0;
                if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                {
                    txts[5].text = "NEXT PLAYER: " + CL.SaveCode.names[Globals.Player];
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                {
                    txts[5].text = "NÄSTA SPELARE: " + CL.SaveCode.names[Globals.Player];
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                {
                    txts[5].text = "SEURAAVA PELAAJA: " + CL.SaveCode.names[Globals.Player];
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                {
                    txts[5].text = "다음 플레이어: " + CL.SaveCode.names[Globals.Player];
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                {
                    txts[5].text = "下名玩家: " + CL.SaveCode.names[Globals.Player];
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                {
                    txts[5].text = "JOUEUR SUIVANT: " + CL.SaveCode.names[Globals.Player];
                }

                btn_MPNextPlayer.SetActive(true);
            }
            else
            {
                MPEnd();
            }
        }
    }

    /// <summary>
    /// Creates this player's distance marker the first time it is needed and reuses it afterwards.
    /// It labels the marker with the player's name (child 0, then its child 2) and places it at x =
    /// 0 with the y and z of CL.SC.ColPoint.
    /// </summary>
    public void MPSetTag()
    {
        if (MPTag[Globals.Player] == null)
        {
            MPTag[Globals.Player] = Instantiate(MPDistTag);
        }
        MPTag[Globals.Player].transform.GetChild(0).GetChild(2).GetComponent<Text>().text = CL.SaveCode.names[Globals.Player];
        MPTag[Globals.Player].transform.position = new Vector3(0, CL.SC.ColPoint.y, CL.SC.ColPoint.z);
    }
    /// <summary>
    /// Settles the level once every player is done. If nobody finished (winner 0), the farthest
    /// distance wins, using a strict &gt; so a tie goes to the lower player number, and all-zero
    /// distances leave the winner at 0. Otherwise the fastest finisher recorded by MPNext stands.
    /// The level screen, or on the final level the match screen, is then shown.
    /// </summary>
    public void MPEnd()
    {
        if (Globals.MPWinner[Globals.level] == 0)
        {
            for (int i = 1; i <= PlayerPrefs.GetInt("MpPlayers"); i++)
            {
                if (MPplayerdistance[i] > MPbestdistance)
                {
                    MPbestdistance = MPplayerdistance[i];
                    Globals.MPWinner[Globals.level] = i;
                }
                print("player " + i + " distance:  " + MPplayerdistance[i]);
            }
            print("player with best distance: " + Globals.MPWinner[Globals.level]);
        }
        else
        {
            print("player with best end time: " + Globals.MPWinner[Globals.level]);
        }
        
        MP.SetActive(true);
        // Any level but the last of Globals.MPlvls shows the level winner and one line per player:
        // the time, or DNF with the best distance.
        if (Globals.MPlvl != Globals.MPlvls.Length-1)
        {
            print("MP end level, winner player no: " + Globals.MPWinner[Globals.level]);
            Text_MP_LevelWinner.SetActive(true);
            GameObject.Find("Text_MP_Name").GetComponent<Text>().text = CL.SaveCode.names[Globals.MPWinner[Globals.level]];
            for (int i = 1; i <= PlayerPrefs.GetInt("MpPlayers"); i++)
            {
                if (MPplayerendtime[i] == 0)
                {
                    if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                    {
                        MPstring = MPstring + CL.SaveCode.names[i] + " / (DNF) / Best distance: " + MPplayerdistance[i] + " \n";
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                    {
                        MPstring = MPstring + CL.SaveCode.names[i] + " / (DNF) / Bästa distans: " + MPplayerdistance[i] + " \n";
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                    {
                        MPstring = MPstring + CL.SaveCode.names[i] + " / (DNF) / Paras etäisyys: " + MPplayerdistance[i] + " \n";
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                    {
                        MPstring = MPstring + CL.SaveCode.names[i] + " / (DNF) / 최고의 거리 : " + MPplayerdistance[i] + " \n";
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                    {
                        MPstring = MPstring + CL.SaveCode.names[i] + " / (DNF) / 最佳距离： " + MPplayerdistance[i] + " \n";
                    }
                    else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                    {
                        MPstring = MPstring + CL.SaveCode.names[i] + " / (DNF) / Meiilleure Distance: " + MPplayerdistance[i] + " \n";
                    }
                }
                else
                {
                    // The stored time is timer × 100 in format "0:00". For example, a timer of
                    // 12.34 gives 1234, shown as "12:34s".
                    MPstring = MPstring + CL.SaveCode.names[i] + " / " + MPplayerendtime[i].ToString("0:00") + "s \n";
                }
            }
            MPStats.text = MPstring;
            btn_MPNextLevel.SetActive(true);
            // MPstate 3 marks the level result screen, and 4 below marks the match result screen.
            CL.MPstate = 3;
        }
        else
        {
            print("MP end match, winner player no: " + Globals.MPWinner[Globals.level]);
            Text_MP_MatchWinner.SetActive(true);
            GameObject.Find("Text_MP_StatsHeader").SetActive(false);
            // Match score per player is the number of Globals.MPWinner entries equal to that
            // player's number. Slot 0 is left unused.
            int[] playerscore = new int[PlayerPrefs.GetInt("MpPlayers")+1];

            for (int i=1; i<=PlayerPrefs.GetInt("MpPlayers");i++)
            {
                foreach (int num in Globals.MPWinner)
                {
                    if (num == i)
                    {
                        playerscore[i]++;
                    }
                }
                print("playerscore "+i+": "+playerscore[i]);
            }
            int max = playerscore.Max();
            // Every player with the top score is added after the placeholder 0. For example,
            // scores {0, 2, 2, 1} add players 1 and 2, giving Count 3 and a tie.
            for (int b = 1; b < playerscore.Length; ++b)
            {
                if (playerscore[b] == max)
                {
                    MPwinnerIndex.Add(b);
                    print("a winner: " + b);
                    MPWinnerstring = MPWinnerstring + " / " + CL.SaveCode.names[b];
                }
            }

            if (MPwinnerIndex.Count > 2)
            {
                // Substring(3) removes the leading " / " from the joined names, so "a / b" is
                // shown followed by " (Tie)".
                MPWinnerstring = MPWinnerstring.Substring(3);
                MPWinnerstring = MPWinnerstring + " (Tie)";
                GameObject.Find("Text_MP_Name").GetComponent<Text>().text = MPWinnerstring;
            }
            else
            {
                // With a single winner, MPwinnerIndex[1] holds that player's number.
                GameObject.Find("Text_MP_Name").GetComponent<Text>().text = CL.SaveCode.names[MPwinnerIndex[1]];
            }
            
            for (int i = 1; i <= PlayerPrefs.GetInt("MpPlayers"); i++)
            {
                if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                {
                    MPstring = MPstring + CL.SaveCode.names[i] + " / Wins: " + playerscore[i] + " \n";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                {
                    MPstring = MPstring + CL.SaveCode.names[i] + " / Vinster: " + playerscore[i] + " \n";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                {
                    MPstring = MPstring + CL.SaveCode.names[i] + " / Voitot: " + playerscore[i] + " \n";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                {
                    MPstring =  MPstring + CL.SaveCode.names[i] + " / 승 : " + playerscore[i] + " \n";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                {
                    MPstring = MPstring + CL.SaveCode.names[i] + " / 获胜： " + playerscore[i] + " \n";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                {
                    MPstring = MPstring + CL.SaveCode.names[i] + " / Victoires: " + playerscore[i] + " \n";
                }
            }
            MPStats.text = MPstring;
            btn_MPReturn.SetActive(true);
            CL.MPstate = 4;
        }
    }

    /// <summary>
    /// Plays a result screen's sound once per result; the start line clears the flag.
    /// </summary>
    void PlayEndSound(AudioSource sound)
    {
        if (!endsoundplayed)
        {
            sound.Play();
            endsoundplayed = true;
        }
    }

    /// <summary>
    /// Called with the pause options panel's open state, which is stored in PauseOptionsOpen.
    /// </summary>
    public void PauseOptions(bool b)
    {
        PauseOptionsOpen = b;
    }
    /// <summary>
    /// Closes the unlock popup. With i == 1 the item is also saved as worn; any other value only
    /// plays the confirm sound. Both paths clear CL.NewItem, so Update stops showing the popup.
    /// </summary>
    public void NewItemClose(int i)
    {
        if (i == 1)
        {
            print("putting on new item");
            // The saved slot name is "char" plus the item category, and the value is the second
            // and third characters of ItemNum as a number. For example, 1052 gives "05", which is
            // 5.
            CL.SaveCode.SaveChar("char" + UnlockedInfo.Cat, int.Parse(UnlockedInfo.ItemNum.ToString().Substring(1, 2)));
            GameObject.Find("Audio_Item_Wear").GetComponent<AudioSource>().Play();
        }
        else
        {
            print("closing new item popup");
            GameObject.Find("Audio_Item_Ok").GetComponent<AudioSource>().Play();
        }
        NewItem.SetActive(false);
        CL.NewItem = false;
    }
    /// <summary>
    /// Turns off every widget the state branches may turn on, and empties the MP stats text. Update
    /// calls it at the start of most states and again when the UI is hidden. It does not reset the
    /// end timers or endsoundplayed.
    /// </summary>
    void HideAll()
    {
        foreach (var txt in txts)
        {
            txt.gameObject.SetActive(false);
        }
        FrostedBG.enabled = false;
        UI_BG.SetActive(false);
        btn_Retry.SetActive(false);
        btn_Skip.SetActive(false);
        btn_SkipNotice.SetActive(false);
        Text_AlreadySkipped.SetActive(false);
        Text_AlreadyCompleted.SetActive(false);
        btn_Leaderboards.SetActive(false);
        btn_Next.SetActive(false);
        btn_Start.SetActive(false);
        Leaderboards.SetActive(false);
        TimeBox.SetActive(false);
        // An open unlock popup is dismissed as if closed without wearing, which plays the confirm
        // sound and clears CL.NewItem.
        if (NewItem.activeSelf)
        {
            NewItemClose(0);
        }

        IronFella.SetActive(false);
        IFpath.SetActive(false);
        IFfail.SetActive(false);
        
        Text_MP_LevelWinner.SetActive(false);
        Text_MP_MatchWinner.SetActive(false);
        btn_MPNextAttempt.SetActive(false);
        btn_MPNextPlayer.SetActive(false);
        btn_MPNextLevel.SetActive(false);
        btn_MPReturn.SetActive(false);
        MPStats.text = "";
    }
    

}
