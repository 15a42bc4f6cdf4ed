// A test session: a fresh data folder, the game booted as the player boots it, the game's own
// statics back to their start values, a scene loaded, and player commands run as typed.
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Harness : IDisposable
{
    /// <summary>The data folder (save file and PlayerPrefs), deleted on Dispose.</summary>
    public readonly string DataFolder;

    /// <summary>Everything printed since the session started: game log and command output.</summary>
    public string Log { get { return log.ToString(); } }

    private readonly StringWriter log = new StringWriter();

    /// <summary>
    /// Boots and loads scene. language is set (and stored) first unless null; setup runs after
    /// boot, before the scene loads (PlayerPrefs, Globals ...).
    /// </summary>
    public Harness(int scene = Game.MainMenu, SystemLanguage? language = SystemLanguage.English, Action setup = null)
    {
        DataFolder = Path.Combine(Path.GetTempPath(), "stilts-test-" + Guid.NewGuid().ToString("N"));
        Boot(scene, language, setup);
    }

    /// <summary>
    /// A new run of the player on the same data folder (the game's statics start over).
    /// </summary>
    public void Restart(int scene = Game.MainMenu, Action setup = null)
    {
        Boot(scene, null, setup);
    }

    /// <summary>
    /// Runs player commands ("frames 10", "tap Return", "show" ...); returns what they printed.
    /// </summary>
    public string Run(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string c in commands)
            {
                Commands.Execute(c, Console.Out);
            }
        });
    }

    /// <summary>A component of an active object, found as the player's commands find it.</summary>
    public static T Get<T>(string obj) where T : Component
    {
        GameObject go = GameObject.Find(obj);
        Assert.True(go != null, "no active object " + obj);
        return go.GetComponent<T>();
    }

    public void Dispose()
    {
        try
        {
            Directory.Delete(DataFolder, true);
        }
        catch (IOException)
        {
        }
    }

    private void Boot(int scene, SystemLanguage? language, Action setup)
    {
        Capture(() =>
        {
            Game.Boot(DataFolder);
            ResetStatics(typeof(Globals));
            ResetStatics(typeof(MultiLanguageManager));
            ResetStatics(typeof(CurrentLevel));
            if (language != null)
            {
                MultiLanguageManager.SetLanguage(language.Value);
            }
            if (setup != null)
            {
                setup();
            }
            Engine.LoadNow(scene);
        });
    }

    private string Capture(Action a)
    {
        TextWriter was = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        try
        {
            a();
        }
        finally
        {
            Console.SetOut(was);
            log.Write(sw.ToString());
        }
        return sw.ToString();
    }

    /// <summary>
    /// Static fields to their defaults, then the type initializer again.
    /// </summary>
    private static void ResetStatics(Type t)
    {
        foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!f.IsLiteral && !f.IsInitOnly)
            {
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        }
        if (t.TypeInitializer != null)
        {
            // ConstructorInfo.Invoke does not run a type initializer twice; a direct call does.
            DynamicMethod again = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
            ILGenerator il = again.GetILGenerator();
            il.Emit(OpCodes.Call, t.TypeInitializer);
            il.Emit(OpCodes.Ret);
            ((Action)again.CreateDelegate(typeof(Action)))();
        }
    }
}
