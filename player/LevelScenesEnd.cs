// Stand-ins for the final cutscene (build index 41) and the ending (42), in their plainest working
// form: what LvlFinalCutsceneCode and LvlEnding find by name or bind through public fields.
using UnityEngine;
using UnityEngine.UI;
using LapinerTools.Steam.UI;

public static partial class LevelScenes
{
    /// <summary>
    /// LevelStuff holds the save, Anim the code. The skipped-levels list (its LevelskipText)
    /// starts off; the code turns it on before finding the three list lines in it, and off again
    /// when nothing was skipped.
    /// </summary>
    public static void BuildFinalCutscene()
    {
        GameObject stuff = Obj("LevelStuff", null);
        stuff.AddComponent<SaveCode>();
        stuff.AddComponent<DetectInput>();
        // On the animated object, as its clip's end calls NextLevel.
        LvlFinalCutsceneCode code = Anim("Anim", null, Clip("FinalCutscene", 10f, "NextLevel")).gameObject
            .AddComponent<LvlFinalCutsceneCode>();

        Transform canvas = Rect("Canvas", null);
        canvas.gameObject.AddComponent<Canvas>();
        GameObject list = Rect("SkippedLevels", canvas, false).gameObject;
        Txt("Text_SkippedTitle", list.transform, "Finish the levels you skipped to see the ending:"
            + "|Klara nivåerna du skippade för att se slutet:|Läpäise skippaamasi kentät nähdäksesi lopun:"
            + "|건너뛴 레벨을 완료하면 엔딩을 볼 수 있습니다:|完成跳过的关卡即可观看结局：|Terminez les niveaux passés pour voir la fin :");
        for (int i = 1; i <= 3; i++)
        {
            Txt("Text_Levellist" + i, list.transform);
        }
        Txt("LevelSkipText", canvas);
        FadeIn();

        code.LevelskipText = list;
        code.Text_Levellist = new Text[3];
        // One slot for every level the save can mark skipped (SaveCode.levelskip has 100).
        code.skippedlevels = new int[100];
    }

    /// <summary>
    /// LevelStuff holds the save, Anim the code. Clip 0 is the campaign ending, clip 1 the Iron
    /// one. IFUI 0 and 1 show over the Iron clip; CanvasIF with IFUI 2, the final time and the
    /// leaderboard opens on the first input after it.
    /// </summary>
    public static void BuildEnding()
    {
        GameObject stuff = Obj("LevelStuff", null);
        stuff.AddComponent<SaveCode>();
        stuff.AddComponent<DetectInput>();
        // On the animated object, as the campaign clip's end calls ChangeScene (with 0, the menu).
        AnimationClip[] clips = { Clip("Ending", 20f, "ChangeScene"), Clip("EndingIronFella", 20f) };
        Animation anim = Anim("Anim", null, clips);
        LvlEnding end = anim.gameObject.AddComponent<LvlEnding>();
        end.AnimClip = clips;
        end.anim = anim;
        FadeIn();

        Transform canvas = Rect("Canvas", null);
        canvas.gameObject.AddComponent<Canvas>();
        Txt("LevelSkipTextGP", canvas, "(hold A to skip)|(håll A för att skippa)|(skippaa painamalla A pohjassa)"
            + "|(건너 뛰려면 A 키를 길게 누르세요)|（按住A键跳过）|(maintenir A pour passer)");
        Txt("LevelSkipTextKB", canvas, "(hold Esc to skip)|(håll Esc för att skippa)|(skippaa painamalla Esc pohjassa)"
            + "|(건너 뛰려면 ESC 키를 길게 누르세요)|（按住Esc键跳过）|(maintenir Echap pour passer)");

        Transform iron = Rect("CanvasIF", null);
        iron.gameObject.AddComponent<Canvas>();
        end.CanvasIF = iron.gameObject;
        Txt("IF_time", iron);
        GameObject boards = Rect("btn_Leaderboards", iron).gameObject;
        Txt("Text_SortTop", boards.transform, SortTopText);
        Txt("Text_SortAround", boards.transform, SortAroundText);
        end.btns = new[] { boards };
        end.SLUI = Rect("SteamLeaderboard", iron).gameObject.AddComponent<Text>().gameObject.AddComponent<SteamLeaderboardsUI>();

        end.IFUI = new[]
        {
            Txt("Text_IF_Done", canvas, "IRON FELLA COMPLETE!|IRON FELLA KLARAD!|IRON FELLA SUORITETTU!|아이언 펠라 완료!|铁人模式完成！|IRON FELLA TERMINÉ !", false).gameObject,
            Txt("Text_IF_AnyKey", canvas, "Press any key|Tryck på valfri tangent|Paina mitä tahansa näppäintä|아무 키나 누르세요|按任意键|Appuyez sur une touche", false).gameObject,
            Txt("Text_IF_Keys", iron, "R: new run   L: sort   Space: menu", false).gameObject
        };
    }
}
