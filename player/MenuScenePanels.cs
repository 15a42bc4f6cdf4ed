// Stand-in main menu, continued: the panels the main panel opens.
using LapinerTools.Steam.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public static partial class MenuScene
{
    /// <summary>
    /// NewGame reads MI.Buttons[3] as Iron Fella and describes IndNum 2 (campaign) and 3, so slot
    /// 1 is an untagged title that navigation passes over.
    /// </summary>
    private static void BuildNewGame(Panels p)
    {
        // SubPanel hands back the panel's MenuInteract and, through b, the container its buttons
        // go under. The code below reads b's child 0 as a HoverCode before adding anything else,
        // so that child has to exist when SubPanel returns.
        MenuInteract mi = SubPanel("NewGame", p.Main, out Transform b);
        // Panels keeps each panel's GameObject, so other builders can open this one and back out
        // of it.
        p.NewGame = mi.gameObject;
        // The NewGame component lives on the panel itself. The next lines give it its three
        // textures and its description text.
        NewGame ng = p.NewGame.AddComponent<NewGame>();
        ng.Img_None = new Texture("Img_None");
        ng.Img_SP = new Texture("Img_SP");
        ng.Img_IF = new Texture("Img_IF");
        // The RawImage object is created under the panel but is not stored in any NewGame field
        // here.
        LevelScenes.Obj("NewGameImage", p.NewGame.transform).AddComponent<RawImage>();
        ng.DescText = LevelScenes.Txt("DescText", p.NewGame.transform, "");
        // Each label packs six translations separated by '|', in the same order as the language
        // names in BuildOptions: English, Swedish, Finnish, Korean, Chinese, French.
        LevelScenes.Txt("Title", b, "New game|Nytt spel|Uusi peli|새 게임|新游戏|Nouvelle partie");
        // b's children end up as 0 the existing button, 1 the Title just added, 2 Campaign, 3 Iron
        // Fella, 4 Multiplayer. The title has to be added before the buttons, or Iron Fella would
        // not sit in slot 3. The Multiplayer lambda reads p.MPSetup when it is clicked, not now,
        // so BuildMultiplayer may fill it after this runs.
        HoverCode[] hover =
        {
            b.GetChild(0).GetComponent<HoverCode>(),
            Btn(b, "Button-Campaign", "Campaign|Kampanj|Kampanja|캠페인|战役|Campagne", mi, ng.SP),
            Btn(b, "Button-IronFella", "Iron Fella", mi, ng.IronFella),
            Btn(b, "Button-Multiplayer", "Multiplayer|Flerspelare|Moninpeli|멀티플레이어|多人游戏|Multijoueur", mi,
                () => Open(p.NewGame, p.MPSetup))
        };
        foreach (HoverCode h in hover)
        {
            // UpdateDesc is wired with no argument, so nothing here tells it which of the four
            // buttons is hovered.
            h.UE_Hover.AddPersistentListener(ng.UpdateDesc);
        }
    }

    /// <summary>
    /// Level select with its leaderboard canvas (whose back returns here).
    /// </summary>
    private static void BuildLevelSelect(Panels p)
    {
        MenuInteract mi = SubPanel("LevelSelect", p.Main, out Transform b);
        p.LevelSelect = mi.gameObject;
        LevelSelector ls = p.LevelSelect.AddComponent<LevelSelector>();
        // This text object is not stored on ls.
        LevelScenes.Txt("Text_LevelInfo", p.LevelSelect.transform, "");
        // The VideoPlayer and StreamVideo share this one object.
        GameObject video = LevelScenes.Obj("VideoImage", p.LevelSelect.transform);
        video.AddComponent<VideoPlayer>();
        video.AddComponent<StreamVideo>();
        // The level row only steps (pad A is also More); the row below it loads the level shown.
        HoverCode level = Btn(b, "Button-Level", "", mi, null);
        // Less passes 0 and More passes 1. Every stepper built in this document uses the same 0/1
        // convention.
        level.UE_Less.AddPersistentListener(() => ls.Level(0));
        level.UE_More.AddPersistentListener(() => ls.Level(1));
        Btn(b, "Button-Play", "Play|Spela|Pelaa|플레이|开始|Jouer", mi, ls.LoadLevel);
        Btn(b, "Button-Leaderboards", "Leaderboard|Topplista|Tulostaulukko|리더보드|排行榜|Classement", mi,
            ls.ShowLeaderboards);

        // The leaderboard canvas is a sub-panel of LevelSelect, not of Main. It is stored on ls,
        // whose ShowLeaderboards the button above calls.
        MenuInteract lmi = SubPanel("LeaderboardsCanvas", p.LevelSelect, out Transform lb);
        ls.LeaderboardsCanvas = lmi.gameObject;
        LeaderboardMenu menu = lmi.gameObject.AddComponent<LeaderboardMenu>();
        // The sort button is built by hand instead of through Btn. Its tag and its HoverCode with
        // MI set are what Btn-made buttons also get here, and it adds the two face texts below.
        GameObject sort = LevelScenes.Obj("btn_Leaderboards", lb);
        sort.tag = "Button";
        HoverCode h = sort.AddComponent<HoverCode>();
        h.MI = lmi;
        h.UE_Click.AddPersistentListener(menu.LeaderboardSort);
        LevelScenes.Txt("Top", sort.transform, "Top scores|Bästa resultat|Parhaat tulokset|최고 점수|最高分|Meilleurs scores");
        // Only the "Top scores" face is active at first.
        LevelScenes.Txt("AroundMe", sort.transform, "Around me|Runt mig|Omat lähellä|내 주변|我的附近|Autour de moi")
            .gameObject.SetActive(false);
        menu.btn_Leaderboards = sort;
        GameObject board = LevelScenes.Obj("SteamLeaderboard", lmi.transform);
        board.AddComponent<Text>();
        // Text is added to the object before SteamLeaderboardsUI, so the text is already there
        // when the UI component is attached.
        menu.SLUI = board.AddComponent<SteamLeaderboardsUI>();
    }

    /// <summary>
    /// Options: two-state buttons with children 0 (off) and 1 (on), steppers with child 0 their
    /// value, then the languages.
    /// </summary>
    private static void BuildOptions(Panels p)
    {
        MenuInteract mi = SubPanel("Options", p.Main, out Transform b);
        p.Options = mi.gameObject;
        // On Code, which is on from the first frame, so its Start applies the saved options when
        // the menu loads; its fields and the buttons' events point at this panel.
        Options o = p.Main.transform.parent.gameObject.AddComponent<Options>();
        // mixer and ppp are read at build time, so they must already hold their values when
        // BuildOptions is called, or Options keeps nulls.
        o.mixerMaster = mixer;
        o.ppp = ppp;
        // Toggle returns the button object itself, which Options keeps so it can switch that
        // object's child 0 and child 1.
        o.btnLeaderboards = Toggle(b, "btnLeaderboards", "Leaderboards|Topplistor|Tulostaulukot|리더보드|排行榜|Classements", mi,
            o.Leaderboards);
        o.btnVibration = Toggle(b, "btnVibration", "Vibration|Vibration|Värinä|진동|震动|Vibration", mi, o.Vibration);
        o.btnInvertCtrl = Toggle(b, "btnInvertCtrl",
            "Invert controls|Invertera kontroller|Käänteinen ohjaus|조작 반전|反转控制|Inverser les commandes", mi, o.InvertCtrl);
        o.btnMusic = Toggle(b, "btnMusic", "Music|Musik|Musiikki|음악|音乐|Musique", mi, o.Music);
        // Row returns the row's HoverCode, one level below the object Options holds. That is why
        // the parent's GameObject is what gets stored here, not the HoverCode's own.
        o.btnVolume = Row(b, "btnVolume", "Volume|Volym|Äänenvoimakkuus|볼륨|音量|Volume", mi,
            () => o.Volume(0), () => o.Volume(1)).transform.parent.gameObject;
        o.btnQuality = Row(b, "btnQuality", "Quality|Kvalitet|Laatu|품질|画质|Qualité", mi,
            () => o.Quality(0), () => o.Quality(1)).transform.parent.gameObject;
        o.btnResolution = Row(b, "btnResolution", "Resolution|Upplösning|Resoluutio|해상도|分辨率|Résolution", mi,
            () => o.Resolution(0), () => o.Resolution(1)).transform.parent.gameObject;
        o.btnFullscreen = Toggle(b, "btnFullscreen", "Fullscreen|Helskärm|Koko näyttö|전체 화면|全屏|Plein écran", mi,
            o.Fullscreen);
        o.btnVsync = Toggle(b, "btnVsync", "Vsync", mi, o.Vsync);
        o.btnBloom = Toggle(b, "btnBloom", "Bloom", mi, o.Bloom);
        o.btnDOF = Toggle(b, "btnDOF", "Depth of field|Skärpedjup|Syväterävyys|피사계 심도|景深|Profondeur de champ", mi,
            o.DOF);
        o.btnReflections = Toggle(b, "btnReflections", "Reflections|Reflektioner|Heijastukset|반사|反射|Réflexions", mi, o.Reflections);
        // names has six entries indexed alongside LevelScenes.Langs. A seventh language in Langs
        // would index past the end of names.
        string[] names = { "English", "Svenska", "Suomi", "한국어", "简体中文", "Français" };
        for (int i = 0; i < LevelScenes.Langs.Length; i++)
        {
            // l is declared inside the loop, so each button's lambda captures its own language. If
            // the lambda used i directly, every button would read the final value of i.
            SystemLanguage l = LevelScenes.Langs[i];
            Btn(b, "Button-" + l, names[i], mi, () => MultiLanguageManager.SetLanguage(l));
        }
    }

    /// <summary>
    /// A two-state button: child 0 off, child 1 on, child 2 its label.
    /// </summary>
    private static GameObject Toggle(Transform buttons, string name, string label, MenuInteract mi,
        UnityEngine.Events.UnityAction click)
    {
        // Off, On and Label are added in that order, which is what makes them children 0, 1 and 2.
        GameObject go = LevelScenes.Obj(name, buttons);
        go.tag = "Button";
        HoverCode h = go.AddComponent<HoverCode>();
        h.MI = mi;
        h.UE_Click.AddPersistentListener(click);
        LevelScenes.Txt("Off", go.transform, "Off|Av|Pois|끔|关|Non");
        LevelScenes.Txt("On", go.transform, "On|På|Päällä|켬|开|Oui");
        LevelScenes.Txt("Label", go.transform, label);
        return go;
    }

    /// <summary>
    /// Controls reads slots by index: 3-8 keys, 10 the move stick, 11-14 pad buttons, each with a
    /// Text at child 1. Slot 9 is an untagged title that navigation passes over.
    /// </summary>
    private static void BuildControls(Panels p)
    {
        MenuInteract mi = SubPanel("Controls", p.Main, out Transform b);
        p.Controls = mi.gameObject;
        Controls c = p.Controls.AddComponent<Controls>();
        // Entry 0 is null because b's child 0 already exists; it only gets a Binding text, and the
        // loop starts at 1. Entry 9 becomes the gamepad title rather than a button.
        string[] slots =
        {
            null, "Save", "Reset", "Left stilt", "Right stilt", "Crouch", "Use", "Bail", "Retry", "Gamepad",
            "Move stick", "Crouch (pad)", "Use (pad)", "Bail (pad)", "Retry (pad)"
        };
        LevelScenes.Txt("Binding", b.GetChild(0), "");
        for (int i = 1; i < slots.Length; i++)
        {
            // The loop's i is shared by every lambda. Without this copy, each SetKey call would
            // receive 15, the value i has after the loop ends.
            int slot = i;
            // The title goes under b like the buttons do, so it still takes child slot 9 and keeps
            // the pad buttons at 10 to 14.
            if (i == 9)
            {
                LevelScenes.Txt("Title-Gamepad", b, slots[i]);
                continue;
            }
            // Names come from the label with spaces removed and "(pad)" turned into "Pad", e.g.
            // "Crouch (pad)" becomes "Button-CrouchPad". Slot 1 saves and slot 2 resets; every
            // other slot, the move stick at 10 included, calls SetKey with its own index.
            HoverCode h = Btn(b, "Button-" + slots[i].Replace(" ", "").Replace("(pad)", "Pad"), slots[i], mi,
                i == 1 ? c.SaveBindings : i == 2 ? c.ResetBindings : () => c.SetKey(slot));
            LevelScenes.Txt("Binding", h.transform, "");
            if (i == 10)
            {
                // Less and More both call SetStick, so either direction on the stick row does the
                // same thing.
                h.UE_Less.AddPersistentListener(c.SetStick);
                h.UE_More.AddPersistentListener(c.SetStick);
            }
        }
    }

    /// <summary>
    /// Multiplayer: the setup rows, then the players panel (name, random clothes, next / play).
    /// </summary>
    private static void BuildMultiplayer(Panels p)
    {
        MenuInteract mi = SubPanel("MPSetup", p.Main, out Transform b);
        p.MPSetup = mi.gameObject;
        MPSetup mp = p.MPSetup.AddComponent<MPSetup>();
        mp.DescText = LevelScenes.Txt("DescText", p.MPSetup.transform, "");
        // The description indices are 0 for the pre-existing child, 1 to 3 for the three rows and
        // 10 for Next.
        b.GetChild(0).GetComponent<HoverCode>().UE_Hover.AddPersistentListener(() => mp.SetDesc(0));
        Row(b, "Button-Players", "Players|Spelare|Pelaajat|플레이어|玩家|Joueurs", mi, () => mp.Players(0), () => mp.Players(1))
            .UE_Hover.AddPersistentListener(() => mp.SetDesc(1));
        Row(b, "Button-Attempts", "Attempts|Försök|Yritykset|시도|尝试次数|Tentatives", mi, () => mp.Attempts(0),
            () => mp.Attempts(1)).UE_Hover.AddPersistentListener(() => mp.SetDesc(2));
        Row(b, "Button-Levels", "Levels|Nivåer|Kentät|레벨|关卡|Niveaux", mi, () => mp.Levels(0), () => mp.Levels(1))
            .UE_Hover.AddPersistentListener(() => mp.SetDesc(3));
        Btn(b, "Button-Next", "Next|Nästa|Seuraava|다음|下一个|Suivant", mi, () => Open(p.MPSetup, p.MPPlayers))
            .UE_Hover.AddPersistentListener(() => mp.SetDesc(10));

        // MPPlayers is a sub-panel of MPSetup rather than Main, and the Next button above opens it
        // from MPSetup.
        MenuInteract pmi = SubPanel("MPPlayers", p.MPSetup, out Transform pb);
        p.MPPlayers = pmi.gameObject;
        MPCharSetup cs = p.MPPlayers.AddComponent<MPCharSetup>();
        // FCC and GD are filled from p and Dressing, so both must be ready before this builder
        // runs.
        cs.FCC = FellaCam(p.MPPlayers, p);
        cs.GD = Dressing;
        LevelScenes.Txt("Text_PlayerNo", p.MPPlayers.transform, "");
        GameObject name = LevelScenes.Obj("Button-Name", pb);
        name.tag = "Button";
        HoverCode nh = name.AddComponent<HoverCode>();
        nh.MI = pmi;
        // The name button is built by hand so it can carry an InputField child. Clicking passes 2
        // to EnterName and leaving hover passes 0.
        LevelScenes.Obj("InputField", name.transform).AddComponent<InputField>();
        nh.UE_Click.AddPersistentListener(() => cs.EnterName(2));
        nh.UE_HoverExit.AddPersistentListener(() => cs.EnterName(0));
        Btn(pb, "Button-Randomize", "Randomize|Slumpa|Arvo|무작위|随机|Aléatoire", pmi, cs.RandomizeClothes);
        // btn_Next and btn_Play are the two faces of one slot, so the slot count never changes.
        HoverCode next = Btn(pb, "Button-Next", null, pmi, cs.NextPlayer);
        cs.btn_Next = LevelScenes.Txt("btn_Next", next.transform, "Next|Nästa|Seuraava|다음|下一个|Suivant").gameObject;
        cs.btn_Play = LevelScenes.Txt("btn_Play", next.transform, "Play|Spela|Pelaa|플레이|开始|Jouer").gameObject;
    }

    private static FellaCamCode FellaCam(GameObject panel, Panels p)
    {
        // FellaCam copies p.Fella and p.FellaCam at build time, so both have to be set on p before
        // any panel that uses it is built.
        FellaCamCode fcc = panel.AddComponent<FellaCamCode>();
        fcc.Fella = p.Fella;
        fcc.FellaCam = p.FellaCam;
        return fcc;
    }

    /// <summary>
    /// Dressing room: slot buttons 1-7 in GD order, each with children 0 name, 1 and 2 the arrows,
    /// 3 the owned count and 4 the bar.
    /// </summary>
    private static void BuildDressingRoom(Panels p)
    {
        MenuInteract mi = SubPanel("DressingRoom", p.Main, out Transform b);
        p.DressingRoom = mi.gameObject;
        ChangeClothes cc = p.DressingRoom.AddComponent<ChangeClothes>();
        // The FellaCamCode goes on the dressing room panel, but the returned reference is not kept
        // here.
        FellaCam(p.DressingRoom, p);
        cc.GD = Dressing;
        // Index 0 of Dressing is skipped both here and in the button loop, so it gets neither a CC
        // nor a button.
        for (int i = 1; i < Dressing.Length; i++)
        {
            Dressing[i].CC = cc;
        }
        GameObject section = LevelScenes.Obj("Section-Desc", p.DressingRoom.transform);
        GameObject desc = LevelScenes.Obj("Desc", section.transform);
        LevelScenes.Txt("Text_DescTitle", desc.transform, "");
        LevelScenes.Txt("Text_Desc", desc.transform, "");
        b.GetChild(0).GetComponent<HoverCode>().UE_Hover.AddPersistentListener(cc.UpdateDesc);
        for (int i = 1; i < Dressing.Length; i++)
        {
            // ChangeItem is given only a direction, never the slot index i. A click passes 1, the
            // same as More.
            HoverCode h = Btn(b, "Button-" + Dressing[i].name, "", mi, () => cc.ChangeItem(1));
            h.UE_Less.AddPersistentListener(() => cc.ChangeItem(0));
            h.UE_More.AddPersistentListener(() => cc.ChangeItem(1));
            h.UE_Hover.AddPersistentListener(cc.UpdateDesc);
            LevelScenes.Txt("Less", h.transform, "<");
            LevelScenes.Txt("More", h.transform, ">");
            LevelScenes.Txt("Count", h.transform, "");
            // The bar is an Image on the rect LevelScenes.Rect creates, added last so it follows
            // Less, More and Count.
            LevelScenes.Rect("Bar", h.transform).gameObject.AddComponent<Image>();
        }
    }

    private static void BuildCredits(Panels p)
    {
        MenuInteract mi = SubPanel("Credits", p.Main, out Transform b);
        p.Credits = mi.gameObject;
        CreditsCode cc = p.Credits.AddComponent<CreditsCode>();
        Btn(b, "Button-Next", "Next|Nästa|Seuraava|다음|下一个|Suivant", mi, cc.Next);
        // The slide count follows this array: cc.Slides is sized from it, and objects are named
        // Slide1 to Slide3 from i + 1.
        string[] slides = { "A game about walking on stilts.", "Made with Unity.", "Thanks for playing!" };
        cc.Slides = new GameObject[slides.Length];
        for (int i = 0; i < slides.Length; i++)
        {
            cc.Slides[i] = LevelScenes.Txt("Slide" + (i + 1), p.Credits.transform, slides[i]).gameObject;
            // Every slide starts inactive.
            cc.Slides[i].SetActive(false);
        }
    }
}
