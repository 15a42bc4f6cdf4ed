// Stand-ins for the level scenes (build indexes 1..40), in their plainest working form: only what
// CurrentLevel, GameUI, Finish, SmoothFollow, CustomLookAt, ResetCode, MenuInteract and PhotoMode
// find by name or tag, bind through public fields or reach by child index. No geometry, art or
// sound: placeholders with names. The final cutscene (41) and the ending (42) are in
// LevelScenesEnd.cs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using LapinerTools.Steam.UI;

public static partial class LevelScenes
{
    /// <summary>
    /// Names by build index, "ENG|SWE|FIN|KOR|CHI|FRA"; the English one is the scene name after
    /// "LvlNN " (CurrentLevel.LevelNameCheck and the leaderboard name read it so).
    /// </summary>
    internal static readonly string[] Names =
    {
        "Main Menu|Huvudmeny|Päävalikko|메인 메뉴|主菜单|Menu principal",
        "First Steps|Första stegen|Ensiaskeleet|첫 걸음|第一步|Premiers pas",
        "The Meadow|Ängen|Niitty|초원|草地|La prairie",
        "The Pier|Piren|Laituri|부두|码头|La jetée",
        "The Bridge|Bron|Silta|다리|桥|Le pont",
        "The Stairs|Trappan|Portaat|계단|楼梯|L'escalier",
        "The Farm|Gården|Maatila|농장|农场|La ferme",
        "The Seesaw|Gungbrädan|Keinulauta|시소|跷跷板|La bascule",
        "The Beach|Stranden|Ranta|해변|海滩|La plage",
        "The Harbour|Hamnen|Satama|항구|港口|Le port",
        "The Crowd|Publiken|Yleisö|군중|人群|La foule",
        "The Street|Gatan|Katu|거리|街道|La rue",
        "The Market|Torget|Tori|시장|市场|Le marché",
        "The Park|Parken|Puisto|공원|公园|Le parc",
        "The Lasers|Lasrarna|Laserit|레이저|激光|Les lasers",
        "The Facility|Anläggningen|Laitos|시설|设施|L'installation",
        "The Lift|Hissen|Hissi|승강기|电梯|L'ascenseur",
        "The Platforms|Plattformarna|Tasot|발판|平台|Les plateformes",
        "The Gap|Klyftan|Rako|틈|缺口|Le fossé",
        "The Sheep|Fåren|Lampaat|양|羊群|Les moutons",
        "The Hill|Backen|Mäki|언덕|山丘|La colline",
        "The Lake|Sjön|Järvi|호수|湖|Le lac",
        "The River|Floden|Joki|강|河|La rivière",
        "The Forest|Skogen|Metsä|숲|森林|La forêt",
        "The Seagulls|Måsarna|Lokit|갈매기|海鸥|Les mouettes",
        "The Cars|Bilarna|Autot|자동차|汽车|Les voitures",
        "The Highway|Motorvägen|Moottoritie|고속도로|高速公路|L'autoroute",
        "The Rooftop|Taket|Katto|옥상|屋顶|Le toit",
        "The Tower|Tornet|Torni|탑|塔|La tour",
        "The Long Stilts|De långa styltorna|Pitkät puujalat|긴 죽마|长高跷|Les longues échasses",
        "The Octagon|Oktagonen|Oktagoni|팔각형|八角形|L'octogone",
        "The Mill|Kvarnen|Mylly|방앗간|磨坊|Le moulin",
        "The Quarry|Stenbrottet|Louhos|채석장|采石场|La carrière",
        "The Cliffs|Klipporna|Kalliot|절벽|悬崖|Les falaises",
        "The Storm|Stormen|Myrsky|폭풍|风暴|La tempête",
        "The Ice|Isen|Jää|얼음|冰面|La glace",
        "The Deep Water|Djupt vatten|Syvä vesi|깊은 물|深水|L'eau profonde",
        "The Cyber World|Cybervärlden|Kybermaailma|사이버 세계|网络世界|Le cybermonde",
        "The Maze|Labyrinten|Labyrintti|미로|迷宫|Le labyrinthe",
        "The Summit|Toppen|Huippu|정상|山顶|Le sommet",
        "The Last Walk|Sista promenaden|Viimeinen kävely|마지막 걸음|最后一程|La dernière marche",
        "Final Cutscene|Slutscen|Loppukohtaus|마지막 장면|最终过场|Scène finale",
        "Ending|Slutet|Loppu|엔딩|结局|Fin"
    };

    private const string NextLevelText = "Next level (Return)|Nästa nivå (Retur)|Seuraava kenttä (Enter)|다음 레벨 (Enter)"
        + "|下一关（回车键）|Niveau suivant (Entrée)";
    private const string MainMenuText = "Main menu|Huvudmeny|Päävalikko|메인 메뉴|主菜单|Menu principal";
    private const string SortTopText = "Top scores (L: around you)|Bästa resultat (L: runt dig)|Parhaat tulokset (L: omat lähellä)"
        + "|최고 점수 (L: 내 주변)|最高分（L：我的附近）|Meilleurs scores (L : autour de vous)";
    private const string SortAroundText = "Around you (L: top scores)|Runt dig (L: bästa resultat)"
        + "|Omat lähellä (L: parhaat tulokset)|내 주변 (L: 최고 점수)|我的附近（L：最高分）|Autour de vous (L : meilleurs scores)";

    // Clothing items a campaign win unlocks (CurrentLevel.Unlocks), and an Iron win (UnlocksIF).
    private static readonly Dictionary<int, int[]> Unlocks = new Dictionary<int, int[]>
    {
        { 2, new[] { 104 } }, { 5, new[] { 203 } }, { 8, new[] { 301 } }, { 12, new[] { 404 } },
        { 16, new[] { 504 } }, { 20, new[] { 603 } }, { 24, new[] { 703 } }, { 28, new[] { 102 } },
        { 32, new[] { 302 } }, { 36, new[] { 705 } }
    };
    private static readonly Dictionary<int, int[]> UnlocksIF = new Dictionary<int, int[]>
    {
        { 10, new[] { 105 } }, { 30, new[] { 306 } }
    };

    /// <summary>
    /// "LvlNN Name": scripts drop the first five characters.
    /// </summary>
    public static string Name(int buildIndex)
    {
        return "Lvl" + buildIndex.ToString("00") + " " + Names[buildIndex].Split('|')[0];
    }

    /// <summary>
    /// A level, 1..40. Start order matters: LevelStuff first (GameUI finds the HUD on its Start),
    /// and on level 1 the SetThingsUp that starts it last, after every Start it relies on.
    /// </summary>
    public static void Build(int buildIndex)
    {
        GameObject stuff = Obj("LevelStuff", null);
        // Child 0 is the HUD, the one CurrentLevel.Start turns on. GameUI goes before CurrentLevel:
        // on the first lost frame it shows btn_Skip before CurrentLevel looks for it.
        Transform hud = Rect("Canvas", stuff.transform);
        hud.gameObject.AddComponent<Canvas>();
        GameUI ui = stuff.AddComponent<GameUI>();
        CurrentLevel cl = stuff.AddComponent<CurrentLevel>();
        stuff.AddComponent<SaveCode>();
        stuff.AddComponent<SteamCode>();
        stuff.AddComponent<DetectInput>();
        Hud(ui, hud);

        // The camera rig sits on StartPos, so the countdown (camera within 5 of the Fella) starts at once.
        GameObject pivot = Obj("CamPivot", stuff.transform);
        SmoothFollow follow = pivot.AddComponent<SmoothFollow>();
        follow.CamPos = new Vector3(0f, 2.5f, 6f);
        follow.CamIntroRot = new Vector3(0f, 20f, 0f);
        follow.speed = 2f;
        GameObject cam = Obj("Main Camera", pivot.transform);
        cam.transform.localPosition = follow.CamPos;
        cam.AddComponent<Camera>().fieldOfView = 60f;
        cam.AddComponent<CustomLookAt>();
        Sound("Audio_Start", stuff.transform);

        Anim("LoudSpeakerPole", null, Clip("LoudSpeaker", 1.5f));
        Obj("StartPos", null);
        FinishLine(new Vector3(0f, 0f, -40f));
        Trigger<BoxCollider>("Death", "Death", new Vector3(0f, -10f, -20f));
        Trigger<BoxCollider>("Water", "Water", new Vector3(0f, -12f, -20f));
        GameObject crate = Obj("Crate", null);
        crate.tag = "Reset";
        crate.transform.position = new Vector3(2f, 0f, -10f);
        crate.AddComponent<BoxCollider>();
        crate.AddComponent<Rigidbody>();
        ResetCode reset = crate.AddComponent<ResetCode>();
        reset.ResetPos = true;
        reset.ResetRot = true;

        cl.mixerMaster = Prefabs.Mixer;
        cl.PhotoCamPrefab = PhotoCam();
        cl.Unlocks = Unlocks.ContainsKey(buildIndex) ? Unlocks[buildIndex] : new int[0];
        cl.UnlocksIF = UnlocksIF.ContainsKey(buildIndex) ? UnlocksIF[buildIndex] : new int[0];
        if (buildIndex == 1)
        {
            cl.ach_SP_win = "ach_firststeps";
        }
        if (buildIndex == 2)
        {
            cl.ach_SP_start = "ach_started";
            cl.ach_IF_start = "ach_ironstart";
        }
        if (buildIndex == 40)
        {
            cl.ach_SP_win = "ach_lastwalk";
            cl.ach_IF_win = "ach_ironfella";
        }
        PauseMenu(ui, cl);
        LevelMechanics.Add(buildIndex);
        FadeIn();

        // Level 1 has no intro: it starts itself.
        if (buildIndex == 1)
        {
            SetThingsUp startUp = Obj("StartUp", null).AddComponent<SetThingsUp>();
            startUp.OnStartUp = true;
            startUp.UE1.AddPersistentListener(cl.StartLevel);
        }
    }

    /// <summary>
    /// Every HUD element GameUI and CurrentLevel find by name, and GameUI's public fields. All are
    /// on at load, as GameObject.Find sees active objects only; GameUI hides them on its first
    /// Update.
    /// </summary>
    private static void Hud(GameUI ui, Transform hud)
    {
        ui.Canvas = hud.gameObject;
        Rect("UI_BG", hud);
        ui.FrostedBG = Rect("FrostedBG", hud).gameObject.AddComponent<Image>();
        ui.FrostedBG.material = new Material("FrostedGlass");
        // The time, best time, player and attempts texts sit in TimeBox (child 0 its box), so they
        // go when GameUI hides it for a result.
        Transform box = Rect("TimeBox", hud);
        Rect("Box", box);
        ui.txts = new[]
        {
            Txt("Text_Hint", hud), Txt("Text_TimeTitle", box, "TIME|TID|AIKA|시간|时间|TEMPS"), Txt("Text_Time", box),
            Txt("Text_BestTitle", box, "BEST|BÄST|PARAS|최고|最佳|RECORD"), Txt("Text_Best", box),
            Txt("Text_Message", hud), Txt("Text_Result", hud), Txt("Text_Note", hud),
            Txt("Text_PlayerTitle", box, "PLAYER|SPELARE|PELAAJA|플레이어|玩家|JOUEUR"), Txt("Text_Player", box),
            Txt("Text_AttemptsTitle", box, "ATTEMPTS|FÖRSÖK|YRITYKSET|시도|尝试|TENTATIVES"), Txt("Text_Attempts", box)
        };

        // Each hint names only keys that work wherever it shows: R retries after a loss, on the
        // win screen and on the Iron fail screen alike.
        Hint("btn_Start", hud, "Start (Space)|Starta (Mellanslag)|Aloita (Välilyönti)|시작 (스페이스)|开始（空格键）|Commencer (Espace)");
        Hint("btn_Retry", hud, "Retry (R)|Försök igen (R)|Yritä uudelleen (R)|다시 시도 (R)|重试（R）|Réessayer (R)");
        Hint("btn_Next", hud, NextLevelText);
        GameObject skip = Hint("btn_Skip", hud, "Hold N to skip the level|Håll N för att skippa nivån"
            + "|Pidä N pohjassa ohittaaksesi kentän|N 키를 길게 눌러 레벨 건너뛰기|按住N键跳过关卡|Maintenir N pour passer le niveau");
        Rect("HoldBar", skip.transform);
        Txt("Text_Levelskips", skip.transform);
        Txt("Text_AlreadySkipped", skip.transform, "Level already skipped|Nivån redan skippad|Kenttä jo ohitettu|이미 건너뛴 레벨"
            + "|关卡已跳过|Niveau déjà ignoré");
        Txt("Text_AlreadyCompleted", skip.transform, "Level already completed|Nivån redan klarad|Kenttä jo läpäisty"
            + "|이미 완료한 레벨|关卡已完成|Niveau déjà terminé");
        Hint("btn_SkipNotice", hud, "No level skips left (3/3)|Inga nivåskippar kvar (3/3)|Kentän ohituksia ei jäljellä (3/3)"
            + "|남은 레벨 스킵 없음 (3/3)|没有剩余的关卡跳过次数（3/3）|Plus de niveaux à ignorer (3/3)");
        GameObject boards = Rect("btn_Leaderboards", hud).gameObject;
        Txt("Text_SortTop", boards.transform, SortTopText);
        Txt("Text_SortAround", boards.transform, SortAroundText);
        Rect("SteamLeaderboard", hud).gameObject.AddComponent<Text>().gameObject.AddComponent<SteamLeaderboardsUI>();
        foreach (string a in new[] { "Audio_GameOver", "Audio_Item_Wear", "Audio_Item_Ok", "IF_Audio_fail", "IF_Audio_continue", "IF_Audio_win" })
        {
            Sound(a, hud);
        }

        Transform iron = Rect("IronFella", hud);
        Txt("Text_IF_Path", iron, "IRON FELLA: ON TO THE NEXT LEVEL (Return)|IRON FELLA: VIDARE TILL NÄSTA NIVÅ (Retur)"
            + "|IRON FELLA: SEURAAVAAN KENTTÄÄN (Enter)|아이언 펠라: 다음 레벨로 (Enter)|铁人模式：前往下一关（回车键）"
            + "|IRON FELLA : AU NIVEAU SUIVANT (Entrée)");
        Txt("Text_IF_Fail", iron, "IRON FELLA: FAILED (R: new run, Return: menu)|IRON FELLA: MISSLYCKADES (R: ny runda, Retur: meny)"
            + "|IRON FELLA: EPÄONNISTUI (R: uusi yritys, Enter: valikko)|아이언 펠라: 실패 (R: 새 도전, Enter: 메뉴)"
            + "|铁人模式：失败（R：重新开始，回车键：菜单）|IRON FELLA : ÉCHEC (R : nouvelle partie, Entrée : menu)");
        Rect("Progress", iron);
        Txt("Text_IF_Time", iron);
        Txt("Text_IF_Stats", iron);

        // GameUI turns MP off once it has found what is in it. What shows while MP is off sits
        // outside it: the next attempt and next player hints, and the hold-to-return bar that the
        // Iron fail screen shows too.
        Transform mp = Rect("MP", hud);
        Txt("Text_MP_LevelWinner", mp, "LEVEL WINNER|NIVÅNS VINNARE|KENTÄN VOITTAJA|레벨 우승자|关卡获胜者|GAGNANT DU NIVEAU");
        Txt("Text_MP_MatchWinner", mp, "MATCH WINNER|MATCHENS VINNARE|OTTELUN VOITTAJA|경기 우승자|比赛获胜者|GAGNANT DU MATCH");
        Txt("Text_MP_StatsHeader", mp, "RESULTS|RESULTAT|TULOKSET|결과|结果|RÉSULTATS");
        Txt("Text_MP_Name", mp);
        Txt("Text_MP_Stats", mp);
        // The next player comes with N after a fall and with Return after a finish, and the menu
        // with a held Return after the match or a tap on the Iron fail screen: no key is named.
        Hint("btn_MPNextLevel", mp, NextLevelText);
        Hint("btn_MPNextAttempt", hud, "Next attempt (Return)|Nästa försök (Retur)|Seuraava yritys (Enter)|다음 시도 (Enter)"
            + "|下一次尝试（回车键）|Tentative suivante (Entrée)");
        Hint("btn_MPNextPlayer", hud, "Next player|Nästa spelare|Seuraava pelaaja|다음 플레이어|下一位玩家|Joueur suivant");
        GameObject ret = Hint("btn_MPReturn", hud, MainMenuText);
        Rect("HoldBar", ret.transform);

        GameObject item = Rect("NewItem", hud, false).gameObject;
        Txt("Text_NewItem", item.transform, "NEW ITEM!|NYTT FÖREMÅL!|UUSI ESINE!|새 아이템!|新物品！|NOUVEL OBJET !");
        Rect("Img_NewItem", item.transform).gameObject.AddComponent<Image>();
        ui.NewItemText = new[] { Txt("Text_NewItemName", item.transform), Txt("Text_NewItemInfo", item.transform) };
        Txt("Text_NewItemKeys", item.transform, "N: wear it   Return: close|N: ta på   Retur: stäng|N: pue päälle   Enter: sulje"
            + "|N: 착용   Enter: 닫기|N：穿上   回车键：关闭|N : porter   Entrée : fermer");
        ui.NewItem = item;

        // Prefab for a multiplayer player's distance marker: child 0/2 its name.
        GameObject tag = Obj("MPDistTag", null);
        Transform sign = Obj("Sign", tag.transform).transform;
        Obj("Pole", sign);
        Obj("Board", sign);
        Txt("Text_Name", sign);
        Engine.MakeAsset(tag);
        ui.MPDistTag = tag;
    }

    /// <summary>
    /// FinishLine and its children in the order Finish reads them: 0 the tape, 1 and 2 the torn
    /// cloth (off until the finish), 3 and 4 the poles' capsules, 5 and 6 the confetti, 7 the cheer.
    /// </summary>
    private static void FinishLine(Vector3 position)
    {
        GameObject line = Obj("FinishLine", null);
        line.transform.position = position;
        line.AddComponent<Finish>();
        line.AddComponent<BoxCollider>().isTrigger = true;
        line.AddComponent<AudioSource>().clip = new AudioClip("Audio_Finish");
        Obj("Tape", line.transform);
        Add<Cloth>("Cloth-L", line.transform, false);
        Add<Cloth>("Cloth-R", line.transform, false);
        Add<CapsuleCollider>("Pole-L", line.transform);
        Add<CapsuleCollider>("Pole-R", line.transform);
        Add<ParticleSystem>("Confetti-L", line.transform);
        Add<ParticleSystem>("Confetti-R", line.transform);
        Sound("Audio_Cheer", line.transform);
    }

    /// <summary>
    /// The photo camera prefab PhotoMode expects: child 0 the tilt with the camera at 0/0, child 1
    /// its HUD.
    /// </summary>
    private static GameObject PhotoCam()
    {
        GameObject rig = Obj("PhotoCam", null);
        rig.AddComponent<PhotoMode>();
        rig.AddComponent<AudioSource>().clip = new AudioClip("Audio_Snap");
        GameObject cam = Obj("PhotoCamera", Obj("Tilt", rig.transform).transform);
        cam.AddComponent<Camera>().fieldOfView = 60f;
        cam.AddComponent<PostProcessingBehaviour>().profile = ScriptableObject.CreateInstance<PostProcessingProfile>();
        Transform hud = Rect("PhotoHUD", rig.transform);
        hud.gameObject.AddComponent<Canvas>();
        Txt("Text_PhotoKeys", hud, "PHOTO MODE  WASD move  Q/E tilt  T/Y zoom  F/V focus  H hide  Mouse0 snap  Esc back");
        Engine.MakeAsset(rig);
        return rig;
    }

    /// <summary>
    /// The pause menu, back button first: resume, photo mode, options, quit to the menu, quit the
    /// game. The options panel is a second menu on top: it takes the keys while open (CurrentLevel
    /// leaves Escape to it then) and Escape, B or its back button return to the pause menu.
    /// </summary>
    private static void PauseMenu(GameUI ui, CurrentLevel cl)
    {
        GameObject pause = Obj("PauseMenu", null);
        pause.AddComponent<Canvas>();
        MenuInteract mi = pause.AddComponent<MenuInteract>();
        ui.PauseMenu = pause;
        GameObject buttons = Obj("Buttons", pause.transform);
        Rect("SelectIndicator", pause.transform);
        foreach (string a in new[] { "Audio_Enter", "Audio_Back", "Audio_Up", "Audio_Down" })
        {
            Sound(a, pause.transform);
        }

        GameObject options = Obj("PauseOptions", null, false);
        options.AddComponent<Canvas>();
        MenuInteract omi = options.AddComponent<MenuInteract>();
        Txt("Text_Options", options.transform, "OPTIONS|INSTÄLLNINGAR|ASETUKSET|옵션|选项|OPTIONS");

        mi.UE_Back.AddPersistentListener(() => cl.PauseGame(0));
        Txt("Text", Btn(buttons.transform, "btn_Resume", mi, () => cl.PauseGame(0)).transform,
            "Resume|Fortsätt|Jatka|계속하기|继续|Reprendre");
        Txt("Text", Btn(buttons.transform, "btn_PhotoMode", mi, () => cl.PhotoMode(1)).transform,
            "Photo mode|Fotoläge|Valokuvatila|사진 모드|拍照模式|Mode photo");
        Txt("Text", Btn(buttons.transform, "btn_Options", mi, () => ui.PauseOptions(true), () => mi.enabled = false,
            () => buttons.SetActive(false), () => options.SetActive(true)).transform,
            "Options|Inställningar|Asetukset|옵션|选项|Options");
        Txt("Text", Btn(buttons.transform, "btn_MainMenu", mi, () => cl.PauseGame(0), () => cl.ChangeScene(0)).transform,
            MainMenuText);
        Txt("Text", Btn(buttons.transform, "btn_QuitGame", mi, cl.QuitFromPauseMenu).transform,
            "Quit game|Avsluta spelet|Lopeta peli|게임 종료|退出游戏|Quitter le jeu");

        UnityAction[] close =
        {
            () => ui.PauseOptions(false), () => options.SetActive(false), () => buttons.SetActive(true),
            () => mi.enabled = true
        };
        foreach (UnityAction a in close)
        {
            omi.UE_Back.AddPersistentListener(a);
        }
        Btn(Obj("Buttons", options.transform).transform, "btn_Back", omi, close);
    }
}
