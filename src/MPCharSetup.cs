/*
 * Walks each multiplayer player in turn through outfit and name setup, then starts the multiplayer
 * run. OnEnable resets to player 0 and calls NextPlayer, which advances to player 1 when the
 * MpPlayers pref is at least 1. Each later NextPlayer call fills in a default name if needed,
 * moves the counter shown as "n / total" on by one and loads that player's stored name. Once the
 * MpPlayers count is passed, the next call resets the shared Globals match state and changes
 * scene. Update applies the name-field state requested through EnterName once per frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class MPCharSetup : MonoBehaviour {

    private MenuInteract MI;
    public FellaCamCode FCC;
    private SaveCode SC;

    private MPInfo[] MPI;
    private Text Text_PlayerNo;
    private InputField NameInput;
    /// <summary>
    /// Per-frame request: 2 focuses the name field, 0 unfocuses it and saves its text, 1 means
    /// nothing is pending; Update always sets it back to 1.
    /// </summary>
    private int TypeName;
    private int player;
    public GameObject btn_Next;
    public GameObject btn_Play;
    public GetDressed[] GD;
    
    private void Start(){
        FCC.FellaCamTarget = new Vector3(0, -101, -10);
        FCC.FellaRotTarget = 0;
        FCC.FellaCamTimer = 0;
    }
    void OnEnable(){
        MI = GetComponent<MenuInteract>();
        SC = GameObject.Find("Code").GetComponent<SaveCode>();
        MPI = Resources.LoadAll("MP", typeof(MPInfo)).Cast<MPInfo>().ToArray();
        Text_PlayerNo = GameObject.Find("Text_PlayerNo").GetComponent<Text>();
        NameInput = GameObject.Find("Button-Name").transform.GetChild(0).GetComponent<InputField>();

        btn_Next.SetActive(true);
        btn_Play.SetActive(false);

        player = 0;
        NextPlayer();
    }
    private void ChangeClothes(){
        for(int k = 1; k < GD.Length ; k++){//start at 1 to skip fella
            GD[k].ChangeClothes();
        }
        FCC.FellaCamTarget = new Vector3(0, -101, -10);
        FCC.FellaRotTarget = 0;
        FCC.FellaCamTimer = 0;
    }
    public void RandomizeClothes(){
        for(int k = 1; k < GD.Length ; k++){
            // Random.Range with ints excludes the upper bound, so the saved index runs from 0 to
            // Items.Length - 1 for each wearer after slot 0.
            SC.SaveChar("char" + GD[k].gameObject.name, Random.Range(0, GD[k].Items.Length));
        }
        ChangeClothes();
    }
    private void Update(){
        if(TypeName == 2){
            NameInput.ActivateInputField();
        }else if(TypeName == 0){
            NameInput.DeactivateInputField();
            SC.SaveName(NameInput.text);
        }
        TypeName = 1;
    }
    public void EnterName(int e){
        TypeName = e;
    }
    public void NextPlayer(){
        // The default uses the number of the player being left, before the increment; languages
        // other than the five listed save no default.
        if(NameInput.text == "" && player != 0){
            print("no name entered, fill out default");
            if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English){
                SC.SaveName("Player " + player);
            }else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish){
                SC.SaveName("Spelare " + player);
            }else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish){
                SC.SaveName("Pelaaja " + player);
            }else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean){
                SC.SaveName("플레이어 " + player);
            }else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified){
                SC.SaveName("玩家 " + player);
        }
        }
        if(player < PlayerPrefs.GetInt("MpPlayers")){//loop until last player
            player ++;
            Globals.Player = player;
            ChangeClothes();
            // With MpPlayers at 3 the calls go 1, 2, 3; reaching 3 swaps Next for Play, and the
            // following call takes the else branch.
            if(player == PlayerPrefs.GetInt("MpPlayers")){
                btn_Next.SetActive(false);
                btn_Play.SetActive(true);
            }       
            Text_PlayerNo.text = player.ToString() + " / " + PlayerPrefs.GetInt("MpPlayers").ToString();

            NameInput.text = SC.names[player];
            TypeName = 0;
        }else{//last player, play!!!
            print("play multiplayer, going to level: " + Globals.MPlvls[0]);
            Globals.CurrentMode = Mode.MP;
            Globals.Player = 1;
            Globals.MPlvl = 0;
            for(int i = 0 ; i < Globals.MPWinner.Length;i++){
                Globals.MPWinner[i] = 0;
                Globals.MPDistance[i] = 0;
                Globals.MPEndtime[i] = 0;
            }
            MI.ChangeScene(Globals.MPlvls[0]);
        }
    }
}
