/*
 * Drives the final cutscene. Start loads the save for the previous build index and collects every
 * level marked as skipped. If any were skipped, it lists up to three by localized name, and
 * skipping returns to scene 0. Otherwise it saves progress to the next scene and plays the
 * animation, and skipping moves on to that scene. Update shows a localized hold-to-skip hint while
 * input is held. After one unbroken second of the skip input, it acts once and disables itself.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using InControl;

public class LvlFinalCutsceneCode : MonoBehaviour
{
    DetectInput DI;
    SaveCode SaveCode;

    int Step;
    float Timer;
    float SkipTimer;

    Text LevelSkipText;

    public GameObject[] LInfo;

    GameObject Canvas;
    GameObject Anim;

    public GameObject LevelskipText;
    public Text[] Text_Levellist;

    public int[] skippedlevels;

    int skippedlevelint;

    /// <summary>
    /// 1 when skipped levels were found (skip goes to scene 0), 2 when none were (skip goes to the
    /// next level).
    /// </summary>
    int SceneState;

    void Start()
    {
        Globals.CurrentState = State.Startline;

        DI = GetComponent<DetectInput>();
        SaveCode = GameObject.Find("LevelStuff").GetComponent<SaveCode>();

        Canvas = GameObject.Find("Canvas");
        Anim = GameObject.Find("Anim");

        LevelskipText.SetActive(true);

        // The level list below indexes this array directly by level number.
        LInfo = Resources.LoadAll("Levels", typeof(GameObject)).Cast<GameObject>().ToArray();

        Text_Levellist[0] = GameObject.Find("Text_Levellist1").GetComponent<Text>();
        Text_Levellist[1] = GameObject.Find("Text_Levellist2").GetComponent<Text>();
        Text_Levellist[2] = GameObject.Find("Text_Levellist3").GetComponent<Text>();

        LevelSkipText = GameObject.Find("LevelSkipText").GetComponent<Text>();

        SaveCode.Load(SceneManager.GetActiveScene().buildIndex - 1);

        for (int i = 0; i < SaveCode.levelskip.Length; i++)
        {
            if (SaveCode.levelskip[i] == 1)
            {
                // Each skipped level index fills the next free slot, so skippedlevels must hold at
                // least as many entries as there are skipped levels.
                skippedlevels[skippedlevelint] = i;
                skippedlevelint++;
            }
        }

        if (SaveCode.levelskipcount > 0)
        {
            SceneState = 1;

            for (int i = 0; i < 3; i++)
            {
                // A 0 entry counts as an empty slot, so level 0 is never listed. For example,
                // levelskip {0,0,1,0,1} gives skippedlevels {2,4,0,...}, which fills two lines and
                // leaves the third untouched. The loop also needs skippedlevels to have at least 3
                // entries.
                if (skippedlevels[i] != 0)
                {
                    // An index beyond the loaded level prefabs gets a blank line instead of a
                    // name.
                    if (skippedlevels[i] < LInfo.Length)
                    {
                        // Languages other than these six leave the line's text as it was.
                        if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                        {
                            Text_Levellist[i].text = "Level " + skippedlevels[i] + ": " + LInfo[skippedlevels[i]].GetComponent<LevelInfo>().NameENG;
                        }
                        else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                        {
                            Text_Levellist[i].text = "Nivå " + skippedlevels[i] + ": " + LInfo[skippedlevels[i]].GetComponent<LevelInfo>().NameSWE;
                        }
                        else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                        {
                            Text_Levellist[i].text = "Kenttä " + skippedlevels[i] + ": " + LInfo[skippedlevels[i]].GetComponent<LevelInfo>().NameFIN;
                        }
                        else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                        {
                            Text_Levellist[i].text = "레벨 " + skippedlevels[i] + ": " + LInfo[skippedlevels[i]].GetComponent<LevelInfo>().NameKOR;
                        }
                        else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                        {
                            Text_Levellist[i].text = "关卡 " + skippedlevels[i] + ": " + LInfo[skippedlevels[i]].GetComponent<LevelInfo>().NameCHI;
                        }
                        else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                        {
                            Text_Levellist[i].text = "Niveau " + skippedlevels[i] + ": " + LInfo[skippedlevels[i]].GetComponent<LevelInfo>().NameFRA;
                        }
                    }
                    else
                    {
                        Text_Levellist[i].text = " ";
                    }
                }
            }
        }
        else
        {
            SceneState = 2;
            SaveCode.SaveCurrentLevel(SceneManager.GetActiveScene().buildIndex + 1);
            Anim.GetComponent<Animation>().Play();
            LevelskipText.SetActive(false);
            return;
        }
    }

    /// <summary>
    /// Spawns the fade prefab and hands it the destination; the scene load itself is left to
    /// ScreenFader.
    /// </summary>
    public void ChangeScene(int s)
    {
        print("changing scene to " + s);

        GameObject FadeOut = Instantiate(Resources.Load("FadeToBlack", typeof(GameObject))) as GameObject;
        FadeOut.GetComponent<ScreenFader>().Destination = s;
    }



    /// <summary>
    /// Targets the scene after this one by build index and is used when SceneState is 2.
    /// </summary>
    public void NextLevel()
    {
        ChangeScene(SceneManager.GetActiveScene().buildIndex + 1);
    }


    private void Update()
    {
        Globals.device = InputManager.ActiveDevice;

        // The hint is rebuilt every frame from the active device type and language; with no input
        // held it is cleared.
        if (Input.anyKey || Globals.device.AnyButton)
        {
            if (Globals.IsGamepad == true)
            {
                if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                {
                    LevelSkipText.text = "(hold A to skip)";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                {
                    LevelSkipText.text = "(håll A för att skippa)";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                {
                    LevelSkipText.text = "(skippaa painamalla A pohjassa)";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                {
                    LevelSkipText.text = "(건너 뛰려면 A 키를 길게 누르세요)";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                {
                    LevelSkipText.text = "（按住A键跳过）";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                {
                    LevelSkipText.text = "(maintenir A pour passer)";
                }
            }
            else
            {
                if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                {
                    LevelSkipText.text = "(hold Esc to skip)";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                {
                    LevelSkipText.text = "(håll Esc för att skippa)";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                {
                    LevelSkipText.text = "(skippaa painamalla Esc pohjassa)";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                {
                    LevelSkipText.text = "(건너 뛰려면 ESC 키를 길게 누르세요)";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                {
                    LevelSkipText.text = "（按住Esc键跳过）";
                }
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                {
                    LevelSkipText.text = "(maintenir Echap pour passer)";
                }
            }
        }
        else
        {
            LevelSkipText.text = "";
        }

        // Any release resets the count to 0, so the skip needs one continuous hold of more than a
        // second.
        if (Globals.device.Action1 || Input.GetKey(KeyCode.Escape))
        {
            SkipTimer += Time.deltaTime;
            print("SkipTimer: " + SkipTimer);
        }
        else
        {
            SkipTimer = 0;

        }

        if (SkipTimer > 1)
        {
            if (SceneState == 1)
            {
                ChangeScene(0);
            }
            else if (SceneState == 2)
            {
                NextLevel();
            }
            // The fade takes over from here, so the skip acts once.
            enabled = false;
        }

    }
}
