// Stand-in for Unity's runtime services: Time, Application, SceneManager/SceneUtility (the build
// list), Resources (a registry of prefabs by path), PlayerPrefs (kept in a file in the data folder),
// Screen, QualitySettings, Cursor and GUI (which draws nothing but keeps the last frame's labels).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static double s_Time;

        public static float timeScale = 1f;
        public static float deltaTime { get { return Engine.FrameStep * timeScale; } }
        public static float time { get { return (float)s_Time; } }

        internal static void Advance(float step) { s_Time += step * timeScale; }

        internal static void Reset()
        {
            s_Time = 0;
            timeScale = 1f;
        }
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Finnish = 12,
        French = 14,
        Korean = 23,
        Swedish = 35,
        ChineseSimplified = 40
    }

    public static class Application
    {
        /// <summary>Set by the player and the tests; PlayerPrefs and the save file live here.</summary>
        public static string persistentDataPath = Path.GetFullPath("stilts-data");

        /// <summary>
        /// Fixed values: Unity reports whether it runs in the Editor and gives the operating
        /// system's language.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        /// <summary>
        /// Only logs and sets the engine's quit flag; Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Resources
    {
        internal static readonly List<KeyValuePair<string, Object>> s_Assets = new List<KeyValuePair<string, Object>>();

        /// <summary>Host: registers a prefab under a path (a root GameObject leaves any scene).</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                Engine.MakeAsset(go);
            }
            s_Assets.Add(new KeyValuePair<string, Object>(path, asset));
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            foreach (KeyValuePair<string, Object> a in s_Assets)
            {
                if (a.Key == path)
                {
                    Object found = As(a.Value, type);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>Everything under the folder, sub-folders included, in the order added.</summary>
        public static Object[] LoadAll(string path, Type type)
        {
            List<Object> list = new List<Object>();
            foreach (KeyValuePair<string, Object> a in s_Assets)
            {
                if (a.Key.StartsWith(path.TrimEnd('/') + "/"))
                {
                    Object found = As(a.Value, type);
                    if (found != null)
                    {
                        list.Add(found);
                    }
                }
            }
            return list.ToArray();
        }

        static Object As(Object asset, Type type)
        {
            if (type.IsInstanceOfType(asset))
            {
                return asset;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
            {
                return go.GetComponent(type);
            }
            return null;
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in Application.persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;

        internal static void Reset() { s_Values = null; }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] p = line.Split('\t');
                            if (p.Length == 3)
                            {
                                string key = Unescape(p[1]);
                                if (p[0] == "int")
                                {
                                    s_Values[key] = int.Parse(p[2]);
                                }
                                else if (p[0] == "float")
                                {
                                    s_Values[key] = float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    s_Values[key] = Unescape(p[2]);
                                }
                            }
                        }
                    }
                }
                return s_Values;
            }
        }

        static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                string value = kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(type == "string" ? Escape(value) : value).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void SetInt(string key, int value) { Values[key] = value; Write(); }
        public static void SetFloat(string key, float value) { Values[key] = value; Write(); }
        public static void SetString(string key, string value) { Values[key] = value; Write(); }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public struct Resolution
    {
        public int width, height, refreshRate;

        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    /// <summary>A fixed monitor of three modes; the last is the native one.</summary>
    public static class Screen
    {
        public static Resolution[] resolutions
        {
            get
            {
                return new Resolution[]
                {
                    new Resolution { width = 1280, height = 720, refreshRate = 60 },
                    new Resolution { width = 1600, height = 900, refreshRate = 60 },
                    new Resolution { width = 1920, height = 1080, refreshRate = 60 }
                };
            }
        }

        public static int width = 1920, height = 1080;
        public static bool fullScreen = true;

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }
    }

    /// <summary>Four levels, 0 to 3; like Unity the chosen level is kept in the player's preferences.</summary>
    public static class QualitySettings
    {
        public static int vSyncCount = 1;

        public static int GetQualityLevel() { return PlayerPrefs.GetInt("UnityGraphicsQuality", 3); }

        public static void SetQualityLevel(int index) { PlayerPrefs.SetInt("UnityGraphicsQuality", Mathf.Clamp(index, 0, 3)); }
    }

    /// <summary>Draws nothing; the texts of the last frame's labels and boxes are kept for the player's show.</summary>
    public static class GUI
    {
        static List<string> s_Current = new List<string>();

        public static IReadOnlyList<string> LastFrameTexts { get; private set; } = new List<string>();

        internal static void BeginFrame() { s_Current = new List<string>(); }
        internal static void EndFrame() { LastFrameTexts = s_Current; }

        public static void Box(Rect position, string text)
        {
            if (text != "")
            {
                s_Current.Add(text);
            }
        }

        public static void Label(Rect position, string text) { s_Current.Add(text); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int m_Index;

        public int buildIndex { get { return m_Index; } }
        public string name { get { return Engine.SceneName(m_Index); } }
        public string path { get { return SceneUtility.GetScenePathByBuildIndex(m_Index); } }

        public GameObject[] GetRootGameObjects()
        {
            return Engine.Loaded != null && Engine.Loaded.index == m_Index ? Engine.Loaded.roots.ToArray() : new GameObject[0];
        }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.SceneCount; } }

        public static Scene GetActiveScene() { return new Scene { m_Index = Engine.Loaded != null ? Engine.Loaded.index : -1 }; }

        /// <summary>Swaps scenes at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
    }

    public static class SceneUtility
    {
        /// <summary>
        /// The path is built from the scene's name under a fixed folder, where Unity returns the
        /// path recorded in the build settings.
        /// </summary>
        public static string GetScenePathByBuildIndex(int buildIndex)
        {
            string name = Engine.SceneName(buildIndex);
            return name == null ? "" : "Assets/Scenes/" + name + ".unity";
        }

        public static int GetBuildIndexByScenePath(string scenePath)
        {
            for (int i = 0; i < Engine.SceneCount; i++)
            {
                if (GetScenePathByBuildIndex(i) == scenePath)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
