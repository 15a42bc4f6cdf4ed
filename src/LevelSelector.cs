/*
 * Drives a level-select menu: at startup it reads the best reached level from a SaveCode
 * component, loads level info prefabs from Resources and shows level 1. Level steps through levels
 * with wraparound, and SetLevel loads that level's saved best time and fills the info text and
 * button label. Update keeps the preview video matched to the shown level. LoadLevel and
 * ShowLeaderboards act on the CurrentLevel and LevelName that SetLevel last stored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.IO;
using UnityEngine.SceneManagement;

public class LevelSelector : MonoBehaviour
{
    SaveCode SC;

    int CurrentLevel = 1;
    int MaxLevel;

    //Global references
    Text TxtLvlInfo;
    GameObject VideoImage;
    GameObject btnLevel;
    public GameObject[] LInfo; //Level info
    public GameObject LeaderboardsCanvas;

    string LevelName;

    // Use this for initialization
    void Start()
    {
        SC = GameObject.Find("Code").GetComponent<SaveCode>();

        // Keeps the browsable range within the build's scenes; with 10 scenes in the build and
        // bestlevel 12, MaxLevel becomes 8, and a bestlevel of 0 still gives 1.
        MaxLevel = Mathf.Clamp(SC.bestlevel, 1, SceneManager.sceneCountInBuildSettings - 2);

        TxtLvlInfo = GameObject.Find("Text_LevelInfo").GetComponent<Text>();
        VideoImage = GameObject.Find("VideoImage");
        btnLevel = GameObject.Find("Button-Level");

        // Entries are looked up by level number directly, so level i only gets a custom name and
        // video when i is below LInfo.Length.
        LInfo = Resources.LoadAll("Levels", typeof(GameObject)).Cast<GameObject>().ToArray();

        SetLevel(1);
    }

    // Update is called once per frame
    void Update()
    {
        //Change video when accessing another level
        if (CurrentLevel < LInfo.Length && (!VideoImage.GetComponent<UnityEngine.Video.VideoPlayer>().isPlaying || VideoImage.GetComponent<UnityEngine.Video.VideoPlayer>().clip != LInfo[CurrentLevel].GetComponent<LevelInfo>().Vid))
            VideoImage.GetComponent<StreamVideo>().PlayVid(LInfo[CurrentLevel].GetComponent<LevelInfo>().Vid);

        //Reset time (ctrl - shift - X) Resets time
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.X) && SC.levelskip[CurrentLevel] != 1)
        {
            print("Reset time for level " + CurrentLevel);
            // Storing 1000 writes the same value SetLevel treats as no saved time, so the refresh
            // below shows "-" for this level; skipped levels are excluded by the condition above.
            SC.SaveLevelTime(CurrentLevel, 1000);
            SetLevel(CurrentLevel);
        }
    }

    //Level increment/decrement
    public void Level(int i)
    {
        // 0 steps back and any other value steps forward, both wrapping; with MaxLevel 5, forward
        // from 5 gives 1 and back from 1 gives 5.
        if (i == 0)
        {
            if (CurrentLevel != 1) //If current is not the first level
                SetLevel(CurrentLevel - 1);
            else
                SetLevel(MaxLevel);
        }
        else
        {
            if (CurrentLevel != MaxLevel)
                SetLevel(CurrentLevel + 1);
            else
                SetLevel(1);
        }
    }

    //Set diplay info
    public void SetLevel(int i)
    {
        CurrentLevel = i;

        //Set controls and texts
        SC.Load(i);

        // 1000 marks a level without a recorded time.
        if (SC.bestfinaltime == 1000) //If no time saved
        {
            // For a language outside the six handled here, the text keeps whatever the previous
            // level set.
            if (SC.levelskip[i] == 1) //If skipped level, print so
            {
                if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                    TxtLvlInfo.text = i + "/" + MaxLevel + "$(level skipped)";
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                    TxtLvlInfo.text = i + "/" + MaxLevel + "$(nivå skippad)";
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                    TxtLvlInfo.text = i + "/" + MaxLevel + "$(kenttä ohitettu)";
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                    TxtLvlInfo.text = i + "/" + MaxLevel + "$(레벨 건너뛰기)";
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                    TxtLvlInfo.text = i + "/" + MaxLevel + "$（已跳过关卡）";
                else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                    TxtLvlInfo.text = i + "/" + MaxLevel + "$(niveau ignoré)";
            }
            else
                TxtLvlInfo.text = i + "/" + MaxLevel + "$-";
        }
        else
            TxtLvlInfo.text = i + "/" + MaxLevel + "$" + SC.bestfinaltime.ToString("0.00") + "s";

        // The "$" placeholder becomes a line break, so "3/8$12.50s" shows the time under the level
        // count.
        TxtLvlInfo.text = TxtLvlInfo.text.Replace("$", "\n"); //Break line
        // Every comma in the whole text is replaced, so a time formatted as "12,50" under a
        // comma-decimal culture shows as "12.50".
        TxtLvlInfo.text = TxtLvlInfo.text.Replace(",", "."); //Convert ,

        // Uses the scene file name at build index i without extension, dropping its first five
        // characters; Substring throws for names shorter than five characters.
        LevelName = Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(i)).Substring(5);

        // As with the info text, other languages leave the button label unchanged.
        if (i < LInfo.Length) //If this level has a custom name
        {
            //Set name based on localization
            if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
                btnLevel.transform.GetChild(0).GetComponent<Text>().text = LInfo[i].GetComponent<LevelInfo>().NameENG;
            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
                btnLevel.transform.GetChild(0).GetComponent<Text>().text = LInfo[i].GetComponent<LevelInfo>().NameSWE;
            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
                btnLevel.transform.GetChild(0).GetComponent<Text>().text = LInfo[i].GetComponent<LevelInfo>().NameFIN;
            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
                btnLevel.transform.GetChild(0).GetComponent<Text>().text = LInfo[i].GetComponent<LevelInfo>().NameKOR;
            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
                btnLevel.transform.GetChild(0).GetComponent<Text>().text = LInfo[i].GetComponent<LevelInfo>().NameCHI;
            else if (MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
                btnLevel.transform.GetChild(0).GetComponent<Text>().text = LInfo[i].GetComponent<LevelInfo>().NameFRA;
        }
        else //No custom name, use filename
            btnLevel.transform.GetChild(0).GetComponent<Text>().text = LevelName;
    }

    public void LoadLevel()
    {
        Globals.CurrentMode = Mode.SP; //Set Singleplayer mode
        Globals.Player = 0;
        // CurrentLevel is passed as-is, so level numbers double as build indices.
        GetComponent<MenuInteract>().ChangeScene(CurrentLevel);
    }

    public void ShowLeaderboards()
    {
        LeaderboardsCanvas.SetActive(true);
        // The leaderboard is requested by the trimmed scene name from SetLevel, then the selector
        // hides itself.
        LeaderboardsCanvas.GetComponent<LeaderboardMenu>().LeaderboardDownload(LevelName);

        gameObject.SetActive(false);
    }
}
