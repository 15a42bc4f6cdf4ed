/*
 * Runs the main menu's first-launch intro sequence, applies saved audio and post-processing
 * options, and returns the menu to its press-start screen after a period without input. On a fresh
 * launch Update waits one second and starts NextIntro, whose steps are shown one at a time until
 * EndIntro applies the stored options and sets Globals.GameRunning. When the scene loads with
 * GameRunning already set, Start goes straight to EndIntro and the open menu. While the game is
 * running, timer counts the time the menu is visible, and input resets it through OpenMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class MainMenuCode : MonoBehaviour {

    private SaveCode SC;

    public GameObject btnBG;
    private RectTransform btnBG_RT;
    public GameObject PressStart;
    public GameObject Menu;
    public GameObject PermanentElements;
    public MainMenuManager MenuManager;

    private float timer;
    private float menutimeout = 30f;
    public PostProcessingProfile ppp;
    private SteamCode SteamCode;
    private int IntroStep;
    public GameObject[] Intro;
    private float introwait;
    public int GameVer;

    public AudioMixer mixerMaster;
    private void Start(){
        SC = GetComponent<SaveCode>();
        SC.Load(1);
        Cursor.lockState = CursorLockMode.None;
        btnBG_RT = btnBG.GetComponent<RectTransform>();
        SteamCode = GameObject.Find("SteamCode").GetComponent<SteamCode>();

        // Starting above menutimeout makes the first OpenMenu hide the press-start screen and play
        // the button animation.
        timer = 60f;

        if(Globals.GameRunning == true){
            EndIntro();
            transform.GetChild(0).gameObject.SetActive(true);
            OpenMenu();
        }
    }
    /// <summary>
    /// Each call moves one step on. A step whose condition is already met calls this method again
    /// to skip itself and returns, so IntroStep ends on the first step that should show.
    /// </summary>
    public void NextIntro(){
        IntroStep++;
        print("IntroStep: " + IntroStep);
        HideIntroSteps();
        // Ends once IntroStep reaches Intro.Length; with four intro objects, steps 1 to 3 can show
        // and the fourth call ends the intro.
        if(IntroStep + 1 > Intro.Length){
            EndIntro();
        }else{
            //language selection only when none is stored
            if(Intro[IntroStep].name == "Intro_Lang" && PlayerPrefs.HasKey("Language") == true){
                NextIntro();
                return;
            }
            //gamepad warning on first play
            if(Intro[IntroStep].name == "Intro_Gamepad" && PlayerPrefs.HasKey("FirstSessionStarted") == true){
                NextIntro();
                return;
            }
            //game updated
            if(Intro[IntroStep].name == "Intro_Update" && GameVer == PlayerPrefs.GetInt("GameVer", 0)){
                NextIntro();
                return;
            }
            HideIntroSteps();
            Intro[IntroStep].SetActive(true);
        }
    }
    public void EndIntro(){
        HideIntroSteps();
        PermanentElements.SetActive(true);
        PlayerPrefs.SetInt("FirstSessionStarted", 1);
        SetVolume(PlayerPrefs.GetInt("Options_Volume", 7));
        SetBloom(PlayerPrefs.GetInt("Options_Post_Bloom", 1));
        SetDOF(PlayerPrefs.GetInt("Options_Post_DOF", 1));
        // Storing the running version means Intro_Update is skipped on later launches until
        // GameVer changes.
        PlayerPrefs.SetInt("GameVer", GameVer);
        Globals.GameRunning = true;
    }
    private void HideIntroSteps(){
        foreach(GameObject g in Intro){
            g.SetActive(false);
        }
    }
    private void OpenMenu(){
        if(timer > menutimeout){
            PressStart.SetActive(false);
            btnBG.GetComponent<Animation>().Play();
        }
        timer = 0;
    }
    private void Update(){
        //hide mouse if using gamepad
        if(Globals.IsGamepad){
            Cursor.visible = false;
        }else{
            Cursor.visible = true;
        }
        if(Globals.GameRunning == true){
            // After 30 seconds of open menu without input, HideMenu runs each frame until input
            // calls OpenMenu, which, seeing timer still above the limit, hides press-start and
            // replays the button animation.
            if(timer > menutimeout){
                HideMenu();
            }else{
                if(this.Menu.activeSelf == true){
                    timer += Time.deltaTime;
                }
            }
            if(Input.anyKeyDown || Globals.device.IsActive){
                OpenMenu();
            }
        }else{
            if(introwait > 1f && IntroStep == 0){
                NextIntro();
            }else{
                introwait += Time.deltaTime;
            }
        }

        //debug level cam
        if(Input.GetKey(KeyCode.RightAlt) && Input.GetKeyUp(KeyCode.L)){
            // Right Alt held while L is released switches to level-camera mode and fades to scene
            // 2.
            Globals.CurrentMode = Mode.LevelCam;
            (Instantiate(Resources.Load("FadeToBlack", typeof(GameObject))) as GameObject).GetComponent<ScreenFader>().Destination = 2;
        }
        //debug unlock all
        if(Input.GetKey(KeyCode.RightAlt) && Input.GetKeyUp(KeyCode.U)){
            // Right Alt held while U is released unlocks the listed ids and stops the Fella
            // object's animation.
            SC.UnlockItem(102);
            SC.UnlockItem(104);
            SC.UnlockItem(105);
            SC.UnlockItem(106);
            SC.UnlockItem(107);
            SC.UnlockItem(108);
            SC.UnlockItem(203);
            SC.UnlockItem(204);
            SC.UnlockItem(301);
            SC.UnlockItem(302);
            SC.UnlockItem(303);
            SC.UnlockItem(304);
            SC.UnlockItem(305);
            SC.UnlockItem(306);
            SC.UnlockItem(404);
            SC.UnlockItem(407);
            SC.UnlockItem(504);
            SC.UnlockItem(603);
            SC.UnlockItem(703);
            SC.UnlockItem(705);
            SC.UnlockItem(706);
            SC.UnlockItem(707);
            GameObject.Find("Fella").GetComponent<Animation>().enabled = false;
        }
    }
    private void HideMenu(){
        btnBG_RT.sizeDelta = new Vector2(0f, 0f);
        btnBG.GetComponent<SetThingsUp>().RunUE2();
        this.Menu.SetActive(false);
        PressStart.SetActive(true);
    }

    private void SetVolume(int i){
        // Maps the 0 to 10 option to decibels as 20·log10(i/10): 7 gives about -3.1 dB, 10 gives 0
        // dB, and 0 uses -80 dB since log10(0) is negative infinity.
        if(i == 0)
            mixerMaster.SetFloat("MasterVol", -80f);
        else if(i == 10)
            mixerMaster.SetFloat("MasterVol", Mathf.Log10(i * .1f) * 20);
        else
            mixerMaster.SetFloat("MasterVol", Mathf.Log10(i * .1f) * 20);
        // The stored copy is computed from the saved pref with its default of 7, not from the
        // argument.
        Globals.StoredMasterVol = PlayerPrefs.GetInt("Options_Volume", 7) == 0 ? -80f : Mathf.Log10(PlayerPrefs.GetInt("Options_Volume", 7) * .1f) * 20;
    }
    public void SetBloom(int i){
        // Sets the flag on the profile itself, so every user of ppp sees it; only 1 enables, any
        // other value disables.
        if(i == 1)
            ppp.bloom.enabled = true;
        else
            ppp.bloom.enabled = false;
    }
    public void SetDOF(int i){
        if(i == 1)
            ppp.depthOfField.enabled = true;
        else
            ppp.depthOfField.enabled = false;
    }
    public void Quit(){
        SteamCode.StopSteam();
        Application.Quit();
    }
}
