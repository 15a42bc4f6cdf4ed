/*
 * Drives a menu from keyboard, mouse and an InControl gamepad. It gathers the active children of
 * the Buttons object into a list, moves a selection indicator through that list with wrap-around,
 * and fires the HoverCode events of the selected entry. Start resolves the SaveCode and sounds,
 * then builds the list through SetBtns. Update reads Globals.device each frame and handles back,
 * one step per fresh press, an accelerating repeat while a direction is held, and clicks. Vertical
 * moves all go through SetIndicatorPos, which updates IndNum, the indicator and the hover events.
 */
using UnityEngine;
using InControl;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class MenuInteract : MonoBehaviour {

    private GameObject SelectIndicator;
    public Transform[] Buttons;
    public GameObject ButtonsParent;
    public UnityEvent UE_Back;
    private int Childcount;
    public int IndNum;
    private SaveCode SC;

    private string NavDir = "none";
    private float NavTimeOut = .2f;
    private float NavTimer;
    private float GPclampX = .5f;
    private float GPclampY = .5f;
    private AudioSource Audio_Enter;
    private AudioSource Audio_Back;
    private AudioSource Audio_Up;
    private AudioSource Audio_Down;

    void Start(){
        SelectIndicator = GameObject.Find("SelectIndicator");
        // Build index 0 is the main menu, whose SaveCode sits on Code; other scenes keep it on
        // LevelStuff.
        if(SceneManager.GetActiveScene().buildIndex == 0){
            SC = GameObject.Find("Code").GetComponent<SaveCode>();
        }else{
            SC = GameObject.Find("LevelStuff").GetComponent<SaveCode>();
        }
        ButtonsParent = GameObject.Find("Buttons");
        Audio_Enter = GameObject.Find("Audio_Enter").GetComponent<AudioSource>();
        Audio_Back = GameObject.Find("Audio_Back").GetComponent<AudioSource>();
        Audio_Up = GameObject.Find("Audio_Up").GetComponent<AudioSource>();
        Audio_Down = GameObject.Find("Audio_Down").GetComponent<AudioSource>();
        SetBtns();
        // With one button Update skips navigation, so it is marked as hovered here for the
        // mouse-release click check.
        if(Buttons.Length == 1){
            Buttons[IndNum].GetComponent<HoverCode>().Hovering = true;
        }
        if(SceneManager.GetActiveScene().buildIndex == 0){
            Globals.device.LeftStickUp.LowerDeadZone = .5f;
        }
    }
    void OnEnable(){
    }

    void Update(){
        // Refreshed each frame so the last-used controller drives this menu and every other reader
        // of Globals.device.
        Globals.device = InputManager.ActiveDevice;
        if(Input.GetKeyDown(KeyCode.Escape) || Globals.device.Action2.WasPressed){
            Back();
        }

        if(Buttons.Length != 1){//if we got more than one button
            if(NavDir != "none"){
                // Held-direction repeat: once NavTimer passes NavTimeOut one step is taken, the
                // timer restarts and the timeout shrinks by .01 down to about .01, so intervals
                // run .2, .19, .18 seconds and so on while the direction stays held.
                if (NavTimer < NavTimeOut){
                    NavTimer += Time.deltaTime;
                }else{
                    if(NavDir == "down"){
                        Audio_Down.Play();
                        if(IndNum == Buttons.Length - 1){
                            SetIndicatorPos(0);
                        }else{
                            SetIndicatorPos(IndNum + 1);   
                        }
                    }else if(NavDir == "up"){
                        Audio_Up.Play();
                        if(IndNum == 0){
                            SetIndicatorPos(Buttons.Length - 1);
                        }else{
                            SetIndicatorPos(IndNum - 1);
                        }
                    }else if(NavDir == "left"){
                        // GetPersistentEventCount counts only listeners set in the Inspector, so a
                        // button with only runtime listeners gets no left or right action.
                        if(Buttons[IndNum].GetComponent<HoverCode>().UE_Less.GetPersistentEventCount() != 0){
                            Audio_Up.Play();
                            Buttons[IndNum].GetComponent<HoverCode>().UE_Less.Invoke();
                        }
                    }else if(NavDir == "right"){
                        if(Buttons[IndNum].GetComponent<HoverCode>().UE_More.GetPersistentEventCount() != 0){
                            Audio_Down.Play();
                            Buttons[IndNum].GetComponent<HoverCode>().UE_More.Invoke();
                        }
                    }
                    NavTimer = 0;
                    if(NavTimeOut > .01f)NavTimeOut -= .01f;
                }
            }

            //Do the actual control inputs
            if(Input.GetKey(KeyCode.DownArrow) || Globals.device.LeftStickY.Value < -.75f || Globals.device.DPadDown){
                 // A stick held beyond .75 counts like a held key; checks run down, up, left,
                 // right, so the first match wins when several are held.
                 NavDir = "down";
            }else if(Input.GetKey(KeyCode.UpArrow) || Globals.device.LeftStickY.Value > .75f || Globals.device.DPadUp){
                NavDir = "up";
            }else if(Input.GetKey(KeyCode.LeftArrow) || Globals.device.Action3 || Globals.device.DPadLeft){
                NavDir = "left";
            }else if(Input.GetKey(KeyCode.RightArrow) || Globals.device.Action1 || Globals.device.DPadRight){
                NavDir = "right";
            }else{
                // With no direction held the repeat timing returns to its start.
                NavDir = "none";
                NavTimeOut = .2f;
                NavTimer = 0;
            }
            // A fresh press steps at once, and since NavDir was set above in the same frame,
            // SetIndicatorPos sees the pressed direction even on wrap-around.
            if(Input.GetKeyDown(KeyCode.DownArrow) || Globals.device.LeftStickDown.WasPressed || Globals.device.DPadDown.WasPressed){
                if(IndNum == Buttons.Length - 1){
                    SetIndicatorPos(0);
                }else{
                    SetIndicatorPos(IndNum + 1);   
                }
            }
            if(Input.GetKeyDown(KeyCode.UpArrow) || Globals.device.LeftStickUp.WasPressed || Globals.device.DPadUp.WasPressed){
                if(IndNum == 0){
                    SetIndicatorPos(Buttons.Length - 1);
                }else{
                    SetIndicatorPos(IndNum - 1);
                }
            }
            if(Input.GetKeyDown(KeyCode.LeftArrow) || Globals.device.Action3.WasPressed || Globals.device.DPadLeft.WasPressed){
                if(Buttons[IndNum].GetComponent<HoverCode>().UE_Less.GetPersistentEventCount() != 0){
                    Buttons[IndNum].GetComponent<HoverCode>().UE_Less.Invoke();
                     Audio_Up.Play();
                }
            }
            // Action1 also counts as a click below, so on a button with UE_More the A button runs
            // both in one frame.
            if(Input.GetKeyDown(KeyCode.RightArrow) || Globals.device.Action1.WasPressed || Globals.device.DPadRight.WasPressed){
                if(Buttons[IndNum].GetComponent<HoverCode>().UE_More.GetPersistentEventCount() != 0){
                    Buttons[IndNum].GetComponent<HoverCode>().UE_More.Invoke();
                    Audio_Down.Play();
                }
            }
        }
        // Clicks only on left-button release, not on press, and only while the selected entry
        // reports hovering.
        if(Input.GetKeyUp(KeyCode.Mouse0) && Buttons[IndNum].GetComponent<HoverCode>().Hovering == true){
            ItemClick();
        }
        //Do space or return press or A button press for gamepads
        if(Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Return) || Globals.device.Action1.WasPressed){
            ItemClick();
        }
    }
    private void ItemClick(){
        Buttons[IndNum].GetComponent<HoverCode>().UE_Click.Invoke();
        print("IndNum: " + IndNum + " pressed on " + this.gameObject.name);
        // Only the sound depends on the index; UE_Click is invoked for every entry.
        if(IndNum == 0){//hard code the first button to be back button
            Audio_Back.Play();
        }else{
            Audio_Enter.Play();
        }
    }
    public void Back(){
        UE_Back.Invoke();
        Audio_Back.Play();
    }

    
    private void HideBtns(){
        // Hides every child whose sibling index is at least SC.bestlevel, then re-enables child 0:
        // with bestlevel 3, children 0 to 2 stay and 3 onward hide.
        foreach(Transform child in ButtonsParent.transform){
            if(child.GetSiblingIndex() >= SC.bestlevel){
                child.gameObject.SetActive(false);
            }
        }
        ButtonsParent.transform.GetChild(0).gameObject.SetActive(true);//always keep first button active
    }
    private void SetBtns(){
        // Childcount adds to its current value, which starts at 0 and is zeroed again by
        // LevelBtnsReset.
        for(int a = 0 ; a < ButtonsParent.transform.childCount ; a ++){
            if(ButtonsParent.transform.GetChild(a).gameObject.activeSelf == true){
                Childcount++;
            }
        }
        print("Buttons here: " + Childcount);
        Buttons = new Transform[Childcount];
        // Slots follow child index over the first Childcount children, so an inactive child or one
        // tagged neither Button nor ButtonPlus leaves a null slot for SetIndicatorPos to step
        // over; a ButtonPlus entry uses its first child as the selectable.
        for(int b = 0 ; b < Childcount ; b++){
            if(ButtonsParent.transform.GetChild(b).gameObject.activeSelf == true && ButtonsParent.transform.GetChild(b).gameObject.tag == "Button"){
                Buttons[b] = ButtonsParent.transform.GetChild(b);
            }
            if(ButtonsParent.transform.GetChild(b).gameObject.activeSelf == true && ButtonsParent.transform.GetChild(b).gameObject.tag == "ButtonPlus"){
                Buttons[b] = ButtonsParent.transform.GetChild(b).transform.GetChild(0);
            }
        }
    }
    public void LevelBtnsReset(){//when no checkpoints exists, reset all the levels
        for(int b = 0; b < Childcount ; b++){
            // An inactive or untagged child left its slot empty.
            if(Buttons[b] == null) continue;
            // Hides buttons whose sibling index exceeds bestlevel and, for every slot but the
            // first, sets the medal integer on child 1's Animator to 0.
            if(Buttons[b].GetSiblingIndex() > SC.bestlevel){
                Buttons[b].gameObject.SetActive(false);
            }
            if(b>0) Buttons[b].GetChild(1).GetComponent<Animator>().SetInteger("medal", 0);
        }
        Childcount = 0;
    }
    /// <summary>
    /// Direction is the held navigation direction, else it comes from comparing i with IndNum, so a
    /// wrap-around keeps the direction of the key. A null slot is skipped by one more step in the
    /// same direction, wrapping past either end. The exit event goes to the button just left.
    /// </summary>
    public void SetIndicatorPos(int i){
        if(Buttons.Length != 1){
            // Example with four slots and Buttons[1] null: moving down from 0 lands on 2, and
            // moving up from 2 gives (1 + 4 - 1) % 4 = 0.
            if(NavDir == "down" || (NavDir != "up" && i > IndNum)){
                Audio_Down.Play();
                if(Buttons[IndNum] != null && Buttons[IndNum].GetComponent<HoverCode>().UE_HoverExit != null)Buttons[IndNum].GetComponent<HoverCode>().UE_HoverExit.Invoke();
                if(Buttons[i] != null){
                    IndNum = i;
                }else{
                    IndNum = (i + 1) % Buttons.Length;
                }
            }else{
                Audio_Up.Play();
                if(Buttons[IndNum] != null && Buttons[IndNum].GetComponent<HoverCode>().UE_HoverExit != null)Buttons[IndNum].GetComponent<HoverCode>().UE_HoverExit.Invoke();
                if(Buttons[i] != null){
                    IndNum = i;
                }else{
                    IndNum = (i + Buttons.Length - 1) % Buttons.Length;
                }
            }
            // Both the indicator and UE_Hover follow the final IndNum after any skip.
            SelectIndicator.transform.position = Buttons[IndNum].position;
            if(Buttons[IndNum].GetComponent<HoverCode>().UE_Hover != null) Buttons[IndNum].GetComponent<HoverCode>().UE_Hover.Invoke();
        }
    }
    public void NewGame(){
        // The CurrentLevel pref is set to level 1 and read straight back as the scene to load.
        PlayerPrefs.SetInt("CurrentLevel", 1);
        ChangeScene(PlayerPrefs.GetInt("CurrentLevel"));
    }
    public void ContinueGame(){
        // Loads save data for the current scene index, then moves on only when a current level is
        // stored; 0 leaves the menu as it is.
        SC.Load(SceneManager.GetActiveScene().buildIndex);
        Globals.CurrentMode = Mode.SP;
        Globals.Player = 0;
        if(SC.currentLevel != 0)ChangeScene(SC.currentLevel);

    }
    public void ChangeScene(int s){
        // Scene loading is handed to a new FadeToBlack instance through its ScreenFader
        // Destination.
        print("changing scene to " + s);
        (Instantiate(Resources.Load("FadeToBlack", typeof(GameObject))) as GameObject).GetComponent<ScreenFader>().Destination = s;
    }
    public void Return(){
        
    }
    public void Quit(){
        Application.Quit();
    }
    public void Restart(){
        
    }
}
