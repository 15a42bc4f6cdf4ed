// Stand-in for the main menu scene (build index 0), in its plainest working form: the objects the
// menu scripts find by name or tag, bind through public fields or reach by child index, wired as
// they expect. No art: placeholders with names.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static partial class MenuScene
{
    /// <summary>
    /// MainMenuCode.GameVer: the update notice shows while PlayerPrefs "GameVer" differs.
    /// </summary>
    public const int GameVer = 1;

    private const string BackText = "Back|Tillbaka|Takaisin|뒤로|返回|Retour";

    private static AudioMixer mixer;
    private static PostProcessingProfile ppp;

    public static void Build()
    {
        mixer = Prefabs.Mixer;
        ppp = ScriptableObject.CreateInstance<PostProcessingProfile>();

        // SteamCode comes first and turns "Code" on from its Start (scene 0).
        SteamCode steamCode = LevelScenes.Obj("SteamCode", null).AddComponent<SteamCode>();
        GameObject error = LevelScenes.Obj("ErrorSteam", null);
        LevelScenes.Txt("Text", error.transform, "Steam is not running.");
        Engine.MakeAsset(error);
        steamCode.ErrorSteam = error;

        GameObject code = LevelScenes.Obj("Code", null, false);
        steamCode.Code = code;
        code.AddComponent<SaveCode>();
        MainMenuCode mmc = code.AddComponent<MainMenuCode>();
        code.AddComponent<DetectInput>();
        mmc.GameVer = GameVer;
        mmc.mixerMaster = mixer;
        mmc.ppp = ppp;

        // What every menu panel finds on its Start.
        LevelScenes.Obj("SelectIndicator", null);
        foreach (string a in new[] { "Audio_Enter", "Audio_Back", "Audio_Up", "Audio_Down" })
        {
            LevelScenes.Obj(a, null).AddComponent<AudioSource>().clip = new AudioClip(a, 0.2f);
        }

        // Code's child 0 is the main panel, shown at once when coming back from a level.
        GameObject main = LevelScenes.Obj("Menu", code.transform, false);
        mmc.Menu = main;
        GameObject fella = MenuFella(code.transform);
        GameObject fellaCam = LevelScenes.Obj("FellaCam", null);
        fellaCam.AddComponent<Camera>();
        fellaCam.transform.position = new Vector3(0f, -101f, -10f);

        // Shown once the intro is over; btnBG's show animation turns the main panel on.
        GameObject permanent = LevelScenes.Obj("PermanentElements", null, false);
        mmc.PermanentElements = permanent;
        GameObject bg = LevelScenes.Rect("btnBG", permanent.transform).gameObject;
        mmc.btnBG = bg;
        SetThingsUp show = bg.AddComponent<SetThingsUp>();
        show.UE1.AddPersistentListener(() => main.SetActive(true));
        AnimationClip clip = new AnimationClip { name = "btnBG_Show", length = 0.3f };
        clip.AddEvent(new AnimationEvent { time = 0.3f, functionName = "RunUE1" });
        Animation anim = bg.AddComponent<Animation>();
        anim.AddClip(clip, clip.name);
        anim.clip = clip;
        GameObject press = LevelScenes.Txt("PressStart", permanent.transform,
            "Press any key|Tryck på valfri tangent|Paina mitä tahansa näppäintä|아무 키나 누르세요|按任意键|Appuyez sur une touche").gameObject;
        press.SetActive(false);
        mmc.PressStart = press;

        mmc.Intro = Intro(mmc);

        Panels panels = new Panels();
        panels.Main = main;
        panels.Fella = fella;
        panels.FellaCam = fellaCam;
        BuildMain(panels, mmc);
        BuildNewGame(panels);
        BuildLevelSelect(panels);
        BuildOptions(panels);
        BuildControls(panels);
        BuildMultiplayer(panels);
        BuildDressingRoom(panels);
        BuildCredits(panels);
    }

    /// <summary>
    /// The panels the buttons open, filled in as they are built.
    /// </summary>
    private class Panels
    {
        public GameObject Main, Fella, FellaCam;
        public GameObject NewGame, LevelSelect, DressingRoom, MPSetup, MPPlayers, Options, Controls, Credits;
    }

    /// <summary>
    /// Intro[0] shows on load and NextIntro moves off it after a second, so it is a plain splash;
    /// then the language choice, the gamepad notice and the update notice.
    /// </summary>
    private static GameObject[] Intro(MainMenuCode mmc)
    {
        GameObject title = LevelScenes.Obj("Intro_Splash", null);
        LevelScenes.Txt("Text", title.transform, "Welcome|Välkommen|Tervetuloa|환영합니다|欢迎|Bienvenue");

        MenuInteract lang = IntroStep("Intro_Lang", out Transform buttons);
        string[] names = { "English", "Svenska", "Suomi", "한국어", "简体中文", "Français" };
        for (int i = 0; i < LevelScenes.Langs.Length; i++)
        {
            SystemLanguage l = LevelScenes.Langs[i];
            HoverCode h = Btn(buttons, "Button-" + LevelScenes.Langs[i], names[i], lang, () => MultiLanguageManager.SetLanguage(l));
            h.UE_Click.AddPersistentListener(mmc.NextIntro);
        }

        MenuInteract pad = IntroStep("Intro_Gamepad", out buttons);
        LevelScenes.Txt("Text_Gamepad", pad.transform, "This game is best played with a gamepad.|Spelet spelas bäst med en handkontroll."
            + "|Peliä on parasta pelata peliohjaimella.|이 게임은 게임패드로 플레이하는 것이 가장 좋습니다.|建议使用手柄进行游戏。"
            + "|Ce jeu se joue de préférence avec une manette.");
        Btn(buttons, "Button-OK", "OK", pad, mmc.NextIntro);

        MenuInteract update = IntroStep("Intro_Update", out buttons);
        LevelScenes.Txt("Text_Update", update.transform, "The game has been updated.|Spelet har uppdaterats.|Peli on päivitetty."
            + "|게임이 업데이트되었습니다.|游戏已更新。|Le jeu a été mis à jour.");
        Btn(buttons, "Button-OK", "OK", update, mmc.NextIntro);

        return new[] { title, lang.gameObject, pad.gameObject, update.gameObject };
    }

    private static MenuInteract IntroStep(string name, out Transform buttons)
    {
        return Panel(name, null, false, out buttons);
    }

    /// <summary>
    /// Main panel: the back slot (index 0) is Quit.
    /// </summary>
    private static void BuildMain(Panels p, MainMenuCode mmc)
    {
        MenuInteract mi = p.Main.AddComponent<MenuInteract>();
        Transform b = LevelScenes.Obj("Buttons", p.Main.transform).transform;
        Btn(b, "Button-Quit", "Quit|Avsluta|Lopeta|종료|退出|Quitter", mi, mmc.Quit);
        Btn(b, "Button-NewGame", "New game|Nytt spel|Uusi peli|새 게임|新游戏|Nouvelle partie", mi, () => Open(p.Main, p.NewGame));
        Btn(b, "Button-Continue", "Continue|Fortsätt|Jatka|계속하기|继续|Continuer", mi, mi.ContinueGame);
        Btn(b, "Button-LevelSelect", "Level select|Välj nivå|Valitse kenttä|레벨 선택|选择关卡|Choix du niveau", mi,
            () => Open(p.Main, p.LevelSelect));
        Btn(b, "Button-DressingRoom", "Dressing room|Omklädningsrum|Pukuhuone|탈의실|更衣室|Vestiaire", mi,
            () => Open(p.Main, p.DressingRoom));
        Btn(b, "Button-Multiplayer", "Multiplayer|Flerspelare|Moninpeli|멀티플레이어|多人游戏|Multijoueur", mi,
            () => Open(p.Main, p.MPSetup));
        Btn(b, "Button-Options", "Options|Inställningar|Asetukset|옵션|选项|Options", mi, () => Open(p.Main, p.Options));
        Btn(b, "Button-Controls", "Controls|Kontroller|Ohjaimet|조작|控制|Commandes", mi, () => Open(p.Main, p.Controls));
        Btn(b, "Button-Credits", "Credits|Medverkande|Tekijät|크레딧|制作人员|Crédits", mi, () => Open(p.Main, p.Credits));
    }

    /// <summary>
    /// The menu Fella: GetDressed slots named as GetDressed tests, each hat slot's parent with the
    /// CapsuleColliders that HatCode ignores; the renderers the shirt, pants, shoes and stilts paint.
    /// </summary>
    private static GameObject MenuFella(Transform parent)
    {
        GameObject fella = LevelScenes.Obj("Fella", parent);
        fella.transform.position = new Vector3(0f, -102f, 0f);
        fella.AddComponent<Animation>();
        fella.AddComponent<CapsuleCollider>();
        GameObject body = LevelScenes.Obj("Guy-Torso", fella.transform);
        body.AddComponent<CapsuleCollider>();
        GameObject hat = LevelScenes.Obj("Hat", body.transform);
        LevelScenes.Obj("Guy-Head", body.transform).AddComponent<CapsuleCollider>();
        GameObject face = LevelScenes.Obj("Face", body.transform);
        GameObject neck = LevelScenes.Obj("Neck", body.transform);

        List<GetDressed> gd = new List<GetDressed> { fella.AddComponent<GetDressed>() };
        foreach (GameObject slot in new[] { hat, face, neck })
        {
            gd.Add(slot.AddComponent<GetDressed>());
        }
        foreach (string name in new[] { "Shirt", "Pants", "Shoes", "Stilts" })
        {
            GameObject slot = LevelScenes.Obj(name, fella.transform);
            if (name == "Shirt" || name == "Pants")
            {
                slot.AddComponent<MeshRenderer>();
            }
            gd.Add(slot.AddComponent<GetDressed>());
        }
        gd[4].Arm = Renderers(fella.transform, "Arm-L", "Arm-R");
        gd[5].Leg = Renderers(fella.transform, "Leg-L", "Leg-R");
        gd[6].ShoesMesh = Renderers(fella.transform, "Shoe-L", "Shoe-R");
        gd[7].StiltsMesh = Renderers(fella.transform, "Stilt-L", "Stilt-R");

        // Where the dressing room's camera goes for each slot, and how the Fella turns.
        float[] camY = { 0f, -100.2f, -100.5f, -100.8f, -101.3f, -101.9f, -102.6f, -103f };
        float[] rot = { 0f, 0f, 0f, 0f, 20f, 20f, 30f, 30f };
        ClothingInfo[] all = Resources.LoadAll("Clothes", typeof(ClothingInfo)).Cast<ClothingInfo>().ToArray();
        for (int i = 1; i < gd.Count; i++)
        {
            gd[i].Items = all.Where(c => c.Cat == gd[i].gameObject.name).OrderBy(c => c.ItemNum)
                .Select(c => c.gameObject).ToArray();
            gd[i].CamPos = new Vector3(0f, camY[i], -4f);
            gd[i].FellaRotTarget = rot[i];
        }
        Dressing = gd.ToArray();
        return fella;
    }

    // The menu Fella's slots: [fella, Hat, Face, Neck, Shirt, Pants, Shoes, Stilts].
    private static GetDressed[] Dressing;

    private static MeshRenderer[] Renderers(Transform parent, params string[] names)
    {
        return names.Select(n => LevelScenes.Obj(n, parent).AddComponent<MeshRenderer>()).ToArray();
    }

    private static void Open(GameObject from, GameObject to)
    {
        from.SetActive(false);
        to.SetActive(true);
    }

    /// <summary>
    /// A panel: MenuInteract and its "Buttons".
    /// </summary>
    private static MenuInteract Panel(string name, Transform parent, bool active, out Transform buttons)
    {
        GameObject go = LevelScenes.Obj(name, parent, active);
        MenuInteract mi = go.AddComponent<MenuInteract>();
        buttons = LevelScenes.Obj("Buttons", go.transform).transform;
        return mi;
    }

    /// <summary>
    /// A sub-panel whose back (Escape, B, or its first button) returns to the main panel.
    /// </summary>
    private static MenuInteract SubPanel(string name, GameObject backTo, out Transform buttons)
    {
        MenuInteract mi = Panel(name, null, false, out buttons);
        GameObject self = mi.gameObject;
        mi.UE_Back.AddPersistentListener(() => Open(self, backTo));
        Btn(buttons, "Button-Back", BackText, mi, mi.Back);
        return mi;
    }

    /// <summary>
    /// A "Button": HoverCode, child 0 its label (none when label is null).
    /// </summary>
    private static HoverCode Btn(Transform buttons, string name, string label, MenuInteract mi, UnityAction click)
    {
        GameObject go = LevelScenes.Obj(name, buttons);
        go.tag = "Button";
        HoverCode h = go.AddComponent<HoverCode>();
        h.MI = mi;
        if (click != null)
        {
            h.UE_Click.AddPersistentListener(click);
        }
        if (label != null)
        {
            LevelScenes.Txt("Text", go.transform, label);
        }
        return h;
    }

    /// <summary>
    /// A "ButtonPlus" row: child 0 the selectable value (Text and HoverCode), child 1 its label.
    /// </summary>
    private static HoverCode Row(Transform buttons, string name, string label, MenuInteract mi, UnityAction less,
        UnityAction more)
    {
        GameObject row = LevelScenes.Obj(name, buttons);
        row.tag = "ButtonPlus";
        GameObject value = LevelScenes.Obj("Value", row.transform);
        value.AddComponent<Text>();
        HoverCode h = value.AddComponent<HoverCode>();
        h.MI = mi;
        h.UE_Less.AddPersistentListener(less);
        h.UE_More.AddPersistentListener(more);
        LevelScenes.Txt("Label", row.transform, label);
        return h;
    }
}
