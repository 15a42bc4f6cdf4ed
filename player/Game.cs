// The stand-in build list and boot: what the Unity player does before the first scene loads.
using System.IO;
using UnityEngine;

public static class Game
{
    public const int MainMenu = 0;
    public const int FinalCutscene = 41;
    public const int Ending = 42;

    /// <summary>
    /// Forgets everything in the engine, points the data folder (save file and PlayerPrefs) at
    /// dataFolder, registers the build list and the Resources prefabs. Load a scene next.
    /// </summary>
    public static void Boot(string dataFolder)
    {
        dataFolder = Path.GetFullPath(dataFolder);
        Directory.CreateDirectory(dataFolder);
        Engine.Reset();
        Application.persistentDataPath = dataFolder;
        Commands.Reset();

        Engine.AddScene("MainMenu", MenuScene.Build);
        for (int i = 1; i < FinalCutscene; i++)
        {
            int level = i;
            Engine.AddScene(LevelScenes.Name(level), () => LevelScenes.Build(level));
        }
        Engine.AddScene(LevelScenes.Name(FinalCutscene), LevelScenes.BuildFinalCutscene);
        Engine.AddScene(LevelScenes.Name(Ending), LevelScenes.BuildEnding);

        Prefabs.Register();
    }
}
