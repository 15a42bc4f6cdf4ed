// The player: the host's part of the game. Builds the stand-in build list, loads a scene, then
// reads one command a line from standard input (see Commands) until input ends or the game quits.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int scene = Game.MainMenu;
        if (args.Length > 0 && !int.TryParse(args[0], out scene))
        {
            Console.Error.WriteLine("usage: player [SCENE]   (SCENE: build index 0..42, default 0)");
            return 2;
        }

        // Data folder: STILTS_DATA if set, else "stilts-data" in the current directory.
        string data = Environment.GetEnvironmentVariable("STILTS_DATA");
        if (string.IsNullOrEmpty(data))
        {
            data = Path.Combine(Directory.GetCurrentDirectory(), "stilts-data");
        }

        Game.Boot(data);
        Engine.LoadNow(scene);

        string line;
        while (!Engine.QuitRequested && (line = Console.In.ReadLine()) != null)
        {
            Commands.Execute(line, Console.Out);
        }
        if (Engine.QuitRequested)
        {
            Console.Out.WriteLine("(the game quit)");
        }
        Console.Out.Flush();
        return 0;
    }
}
