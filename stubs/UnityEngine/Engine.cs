// Stand-in for the Unity player loop (the host side that Unity itself runs): the build list and
// scene loading, object lifetimes and messages (Awake, OnEnable, Start before the first Update,
// FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), coroutines, Instantiate with
// reference remapping, end-of-frame Destroy and scene swaps. The player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 0.02f;

        internal sealed class SceneData
        {
            public int index;
            public string name;
            public List<GameObject> roots = new List<GameObject>();
        }

        static readonly List<KeyValuePair<string, Action>> s_BuildList = new List<KeyValuePair<string, Action>>();
        static SceneData s_Loaded, s_Building;
        static int s_PendingLoad = -1;
        static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        /// <summary>Host: runs on each physics step, after FixedUpdate (the player's lasting contacts).</summary>
        public static Action PhysicsStep;

        public static bool QuitRequested { get; internal set; }
        public static int frameCount { get; private set; }

        /// <summary>Forgets the build list, the scene, the Resources, input, time and cached PlayerPrefs.</summary>
        public static void Reset()
        {
            if (s_Loaded != null)
            {
                Unload();
            }
            s_BuildList.Clear();
            s_Loaded = s_Building = null;
            s_PendingLoad = -1;
            s_StartQueue.Clear();
            s_DestroyQueue.Clear();
            s_Coroutines.Clear();
            frameCount = 0;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            Resources.s_Assets.Clear();
            PlayerPrefs.Reset();
            Random.s_Random = new System.Random(1);
            Physics.Reset();
            Screen.SetResolution(1920, 1080, true);
            QualitySettings.vSyncCount = 1;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            InControl.InputManager.Reset();
            Steamworks.SteamAPI.Reset();
        }

        public static void AddScene(string name, Action build)
        {
            s_BuildList.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static int SceneCount { get { return s_BuildList.Count; } }
        internal static string SceneName(int i) { return i >= 0 && i < s_BuildList.Count ? s_BuildList[i].Key : null; }
        internal static SceneData Loaded { get { return s_Loaded; } }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= s_BuildList.Count)
            {
                Debug.Log("Scene with build index " + index + " couldn't be loaded because it is not in the build list");
                return;
            }
            s_PendingLoad = index;
        }

        public static void LoadNow(int buildIndex)
        {
            if (s_Loaded != null)
            {
                Unload();
            }
            s_Building = new SceneData { index = buildIndex, name = s_BuildList[buildIndex].Key };
            s_BuildList[buildIndex].Value();
            s_Loaded = s_Building;
            s_Building = null;
            foreach (GameObject root in s_Loaded.roots.ToArray())
            {
                Sync(root, true);
            }
        }

        static void Unload()
        {
            foreach (GameObject root in s_Loaded.roots.ToArray())
            {
                DestroyNow(root);
            }
            s_Loaded = null;
            s_StartQueue.Clear();
            s_DestroyQueue.Clear();
            s_Coroutines.Clear();
        }

        /// <summary>One frame of FrameStep seconds.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.Advance(FrameStep);
            Input.Latch();
            InControl.InputManager.NextFrame();
            RunStarts();
            // Exactly one FixedUpdate and physics step run per frame whenever timeScale is above
            // zero. Unity instead runs as many fixed steps as the elapsed scaled time calls for,
            // which can be none or several in one frame.
            if (Time.timeScale > 0)
            {
                Phase("FixedUpdate");
                PhysicsStep?.Invoke();
            }
            Phase("Update");
            RunCoroutines();
            Phase("LateUpdate");
            foreach (GameObject go in LiveObjects())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.m_Components.ToArray())
                    {
                        if (!(c is Behaviour b) || b.enabled)
                        {
                            c.Tick(Time.deltaTime, FrameStep);
                        }
                    }
                }
            }
            GUI.BeginFrame();
            // OnGUI runs once per frame here. Unity calls it several times a frame, once for each
            // GUI event such as layout and repaint.
            Phase("OnGUI");
            GUI.EndFrame();
            RunDestroys();
            if (s_PendingLoad >= 0)
            {
                int index = s_PendingLoad;
                s_PendingLoad = -1;
                LoadNow(index);
            }
        }

        /// <summary>Takes a root object out of the scene: a prefab from then on.</summary>
        public static void MakeAsset(GameObject go)
        {
            if (go.m_Scene != null)
            {
                go.m_Scene.roots.Remove(go);
                go.m_Scene = null;
            }
        }

        internal static void Register(GameObject go)
        {
            go.m_Scene = s_Building ?? s_Loaded;
            if (go.m_Scene != null)
            {
                go.m_Scene.roots.Add(go);
            }
        }

        static SceneData SceneOf(GameObject go) { return go.transform.root.m_GameObject.m_Scene; }

        static bool IsLive(GameObject go)
        {
            return s_Loaded != null && s_Building == null && !go.m_Destroyed && SceneOf(go) == s_Loaded;
        }

        /// <summary>Active and inactive objects alike, walked depth first from the loaded scene's roots.</summary>
        internal static List<GameObject> LiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            if (s_Loaded != null)
            {
                foreach (GameObject root in s_Loaded.roots.ToArray())
                {
                    Walk(root, list);
                }
            }
            return list;
        }

        static void Walk(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                Walk(child.m_GameObject, list);
            }
        }

        internal static void Reparent(Transform t, Transform newParent)
        {
            SceneData scene = SceneOf(t.m_GameObject);
            if (t.m_Parent != null)
            {
                t.m_Parent.m_Children.Remove(t);
            }
            else if (t.m_GameObject.m_Scene != null)
            {
                t.m_GameObject.m_Scene.roots.Remove(t.m_GameObject);
            }
            t.m_Parent = newParent;
            t.m_GameObject.m_Scene = null;
            if (newParent != null)
            {
                newParent.m_Children.Add(t);
            }
            else if (scene != null)
            {
                t.m_GameObject.m_Scene = scene;
                scene.roots.Add(t.m_GameObject);
            }
        }

        /// <summary>Brings each behaviour's Awake/OnEnable/OnDisable in line with its object's state.</summary>
        internal static void Sync(GameObject go, bool hierarchy)
        {
            if (!IsLive(go))
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed)
                {
                    continue;
                }
                if (go.activeInHierarchy && IsLive(go) && !mb.m_Awoken)
                {
                    mb.m_Awoken = true;
                    Invoke(mb, "Awake", null);
                }
                bool live = go.activeInHierarchy && mb.enabled && !mb.m_Destroyed && IsLive(go);
                if (live && !mb.m_Live)
                {
                    mb.m_Live = true;
                    Invoke(mb, "OnEnable", null);
                    if (!mb.m_Started)
                    {
                        s_StartQueue.Add(mb);
                    }
                }
                else if (!live && mb.m_Live)
                {
                    mb.m_Live = false;
                    Invoke(mb, "OnDisable", null);
                }
            }
            if (hierarchy)
            {
                foreach (Transform child in go.transform.m_Children.ToArray())
                {
                    Sync(child.m_GameObject, true);
                }
            }
        }

        static void RunStarts()
        {
            for (int guard = 0; s_StartQueue.Count > 0 && guard < 100; guard++)
            {
                MonoBehaviour[] pending = s_StartQueue.ToArray();
                s_StartQueue.Clear();
                foreach (MonoBehaviour mb in pending)
                {
                    if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed)
                    {
                        mb.m_Started = true;
                        Invoke(mb, "Start", null);
                    }
                }
            }
        }

        static void Phase(string message)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour mb && mb.m_Live && mb.m_Started && Message(mb.GetType(), message) != null)
                    {
                        list.Add(mb);
                    }
                }
            }
            foreach (MonoBehaviour mb in list)
            {
                if (mb.m_Live && !mb.m_Destroyed)
                {
                    Invoke(mb, message, null);
                }
            }
        }

        static MethodInfo Message(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            if (!s_Messages.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                s_Messages[key] = found;
            }
            return found;
        }

        /// <summary>Calls a message as Unity does: a thrown exception is logged and the loop goes on.</summary>
        static void Invoke(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Message(mb.GetType(), name);
            if (m == null)
            {
                return;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine)
                {
                    StartCoroutine(mb, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>
        /// A message that no behaviour defines is dropped without a word. Unity's SendMessage
        /// requires a receiver by default and logs an error when there is none.
        /// </summary>
        internal static void Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    Invoke(mb, name, value);
                }
            }
        }

        /// <summary>
        /// The routine's first step runs even when the owner's object is inactive. Unity refuses to
        /// start a coroutine on an inactive object and logs an error.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            Step(c);
            if (!c.done)
            {
                s_Coroutines.Add(c);
            }
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                c.done = true;
                return;
            }
            object current = c.routine.Current;
            c.waitUntil = 0;
            c.waitingFor = null;
            c.readyFrame = frameCount + 1;
            if (current is WaitForSeconds w)
            {
                c.waitUntil = Time.time + w.m_Seconds;
            }
            else if (current is Coroutine other)
            {
                c.waitingFor = other;
            }
            else if (current is IEnumerator nested)
            {
                c.waitingFor = StartCoroutine(c.owner, nested);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.owner.m_Destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                }
                else if ((c.waitingFor == null || c.waitingFor.done) && Time.time + 1e-4 >= c.waitUntil && frameCount >= c.readyFrame)
                {
                    Step(c);
                }
            }
            s_Coroutines.RemoveAll(c => c.done);
        }

        internal static void QueueDestroy(Object obj)
        {
            if ((object)obj != null && !s_DestroyQueue.Contains(obj))
            {
                s_DestroyQueue.Add(obj);
            }
        }

        static void RunDestroys()
        {
            Object[] queue = s_DestroyQueue.ToArray();
            s_DestroyQueue.Clear();
            foreach (Object obj in queue)
            {
                if (obj.m_Destroyed)
                {
                    continue;
                }
                if (obj is GameObject go)
                {
                    DestroyNow(go);
                }
                else if (obj is Component c && !(c is Transform))
                {
                    if (c is MonoBehaviour mb)
                    {
                        if (mb.m_Live)
                        {
                            mb.m_Live = false;
                            Invoke(mb, "OnDisable", null);
                        }
                        // OnDestroy is called here even for a behaviour that never got Awake.
                        // Unity calls it only for objects that were once active, which is the
                        // check DestroyNow makes with m_Awoken.
                        Invoke(mb, "OnDestroy", null);
                    }
                    c.m_Destroyed = true;
                    c.m_GameObject.m_Components.Remove(c);
                }
                else
                {
                    obj.m_Destroyed = true;
                }
            }
        }

        static void DestroyNow(GameObject go)
        {
            List<GameObject> all = new List<GameObject>();
            Walk(go, all);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.m_Live)
                    {
                        mb.m_Live = false;
                        Invoke(mb, "OnDisable", null);
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.m_Awoken)
                    {
                        Invoke(mb, "OnDestroy", null);
                    }
                    c.m_Destroyed = true;
                }
                g.m_Destroyed = true;
            }
            Reparent(go.transform, null);
            if (go.m_Scene != null)
            {
                go.m_Scene.roots.Remove(go);
                go.m_Scene = null;
            }
        }

        /// <summary>
        /// Clones the whole hierarchy with its components; references that point inside the original
        /// point inside the clone. Of the game's own scripts only serialized fields (public or
        /// [SerializeField]) are copied, as Unity does; the rest keep their initial values.
        /// </summary>
        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneTree(source, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            clone.name = source.name + "(Clone)";
            if (parent != null)
            {
                Reparent(clone.transform, parent);
            }
            else
            {
                Register(clone);
            }
            Sync(clone, true);
            return original is GameObject ? clone : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            Transform t = (Transform)Activator.CreateInstance(source.transform.GetType(), true);
            GameObject clone = new GameObject(source.name, t);
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.SetActiveQuiet(source.activeSelf);
            map[source] = clone;
            map[source.transform] = t;
            pairs.Add(new KeyValuePair<Component, Component>(source.transform, t));
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = clone;
                clone.m_Components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childClone = CloneTree(child.m_GameObject, map, pairs);
                childClone.transform.m_Parent = t;
                t.m_Children.Add(childClone.transform);
            }
            return clone;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool gameType = t.Assembly != typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || (gameType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                    {
                        continue;
                    }
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabled = b.enabled;
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out object r) ? r : o;
            }
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(Remap(a.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is Events.UnityEventBase e)
            {
                return e.Clone();
            }
            if (value != null && value.GetType().IsGenericType && (value.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>) || value.GetType().GetGenericTypeDefinition() == typeof(List<>)))
            {
                return Activator.CreateInstance(value.GetType(), value);
            }
            // Lists and dictionaries get a shallow copy whose entries are not remapped, and
            // instances of [Serializable] classes are shared with the original. Unity's
            // Instantiate deep-copies serialized lists and classes, points their references into
            // the clone, and its serializer does not carry dictionaries over at all.
            return value;
        }

        /// <summary>
        /// What Unity's serializer leaves in a new component: serialized null strings are "", null
        /// arrays and lists are empty, UnityEvents and [Serializable] class fields get an instance.
        /// </summary>
        internal static void FillSerializedDefaults(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null)
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    if (ft == typeof(string))
                    {
                        f.SetValue(c, "");
                    }
                    else if (ft.IsArray)
                    {
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (typeof(Events.UnityEventBase).IsAssignableFrom(ft) || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
                    {
                        f.SetValue(c, Activator.CreateInstance(ft));
                    }
                    else if (ft.IsClass && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft) && ft.IsSerializable && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        f.SetValue(c, Activator.CreateInstance(ft));
                    }
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double waitUntil;
        internal int readyFrame;
        internal bool done;
        internal Coroutine waitingFor;
    }

    public sealed class WaitForSeconds
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
}
