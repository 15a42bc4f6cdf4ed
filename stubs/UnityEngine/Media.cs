// Stand-in for Unity's sound, animation, particles, rendering and video components. Nothing is
// heard or drawn: sources, animations and animators keep their state and run with time (a clip
// plays for its length, animation events are sent with SendMessage at their time), materials keep
// colours and floats, and placeholder assets carry only a name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        /// <summary>Host: a silent placeholder clip.</summary>
        public AudioClip(string name, float length = 1f)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays for its clip's length (1 s without a clip), in real time.</summary>
    public class AudioSource : Behaviour
    {
        float m_Volume = 1f;
        float m_Played;

        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public void Play()
        {
            isPlaying = true;
            m_Played = 0;
        }

        public void Stop() { isPlaying = false; }

        internal override void Tick(float deltaTime, float unscaledDeltaTime)
        {
            if (isPlaying && !loop)
            {
                m_Played += unscaledDeltaTime;
                // The clip's length is counted in unscaled seconds whatever pitch is set; in Unity
                // pitch changes playback speed, so a higher pitch ends a clip sooner.
                isPlaying = m_Played < (clip != null ? clip.length : 1f);
            }
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        internal List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }

        /// <summary>Sends the events whose time falls in (from, to] to the animated object.</summary>
        internal void Fire(GameObject target, float from, float to)
        {
            foreach (AnimationEvent e in m_Events.ToArray())
            {
                if (e.time > from && e.time <= to)
                {
                    target.SendMessage(e.functionName);
                }
            }
        }
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    /// <summary>Legacy animation: plays a clip once for its length.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        AnimationClip m_Playing;
        float m_Time;

        public AnimationClip clip;

        public bool isPlaying { get { return m_Playing != null; } }

        public void AddClip(AnimationClip c, string newName) { m_Clips[newName] = c; }

        public bool Play() { return PlayClip(clip); }

        public bool Play(string animation, PlayMode mode)
        {
            if (m_Clips.TryGetValue(animation, out AnimationClip c) || (clip != null && clip.name == animation && (c = clip) != null))
            {
                return PlayClip(c);
            }
            Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
            return false;
        }

        bool PlayClip(AnimationClip c)
        {
            if (c == null)
            {
                return false;
            }
            m_Playing = c;
            m_Time = 0;
            return true;
        }

        public void Stop() { m_Playing = null; }

        internal override void Tick(float deltaTime, float unscaledDeltaTime)
        {
            if (m_Playing != null)
            {
                float from = m_Time;
                m_Time += deltaTime;
                m_Playing.Fire(gameObject, from, m_Time);
                if (m_Time >= m_Playing.length)
                {
                    m_Playing = null;
                }
            }
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>One state playing its clip from when the animator is first enabled.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        float m_Time;

        /// <summary>Host: the clip of the controller's one state.</summary>
        public AnimationClip clip;
        /// <summary>Host: runs on unscaled time (Unity's Unscaled Time update mode).</summary>
        public bool unscaledTime;

        /// <summary>
        /// Values are only stored and drive no state change, unlike Unity, where controller
        /// parameters can trigger transitions between states.
        /// </summary>
        public void SetInteger(string name, int value) { m_Ints[name] = value; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = clip != null && clip.length > 0 ? m_Time / clip.length : 0 };
        }

        internal override void Tick(float deltaTime, float unscaledDeltaTime)
        {
            float from = m_Time;
            m_Time += unscaledTime ? unscaledDeltaTime : deltaTime;
            if (clip != null)
            {
                // m_Time never wraps at the clip's length, so each event fires at most once,
                // whereas Unity fires a looping clip's events again on every loop.
                clip.Fire(gameObject, from, m_Time);
            }
        }
    }

    public class ParticleSystem : Component
    {
        internal MinMaxCurve m_Rate, m_StartSpeed, m_StartSize, m_StartLifetime;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant) { this.constant = constant; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        /// <summary>A copy still writes through to its system, as in Unity.</summary>
        public struct EmissionModule
        {
            internal ParticleSystem m_System;

            public MinMaxCurve rateOverTime
            {
                get { return m_System.m_Rate; }
                set { m_System.m_Rate = value; }
            }
        }

        public struct MainModule
        {
            internal ParticleSystem m_System;

            public MinMaxCurve startSpeed { get { return m_System.m_StartSpeed; } set { m_System.m_StartSpeed = value; } }
            public MinMaxCurve startSize { get { return m_System.m_StartSize; } set { m_System.m_StartSize = value; } }
            public MinMaxCurve startLifetime { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
        }

        public EmissionModule emission { get { return new EmissionModule { m_System = this }; } }
        public MainModule main { get { return new MainModule { m_System = this }; } }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        public Color color = Color.white;

        /// <summary>Host: a blank placeholder material.</summary>
        public Material(string name) { this.name = name; }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
        }

        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public float GetFloat(string name) { return m_Floats.TryGetValue(name, out float v) ? v : 0f; }
    }

    /// <summary>
    /// sharedMaterial(s) are the assets; reading material(s) gives this renderer its own copies
    /// first, as Unity does.
    /// </summary>
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[1];
        bool m_Own;

        public bool enabled = true;

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                SetFirst(value);
                m_Own = false;
            }
        }

        public Material material
        {
            get
            {
                MakeOwn();
                return m_Materials.Length > 0 ? m_Materials[0] : null;
            }
            set { sharedMaterial = value; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); m_Own = false; }
        }

        public Material[] materials
        {
            get
            {
                MakeOwn();
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
        }

        void SetFirst(Material m)
        {
            if (m_Materials.Length == 0)
            {
                m_Materials = new Material[1];
            }
            m_Materials[0] = m;
        }

        void MakeOwn()
        {
            if (!m_Own)
            {
                for (int i = 0; i < m_Materials.Length; i++)
                {
                    // Copies keep the source's name, whereas Unity names a renderer's instanced
                    // material with " (Instance)" appended.
                    m_Materials[i] = new Material(m_Materials[i] ?? new Material("Default-Material"));
                }
                m_Own = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class Canvas : Behaviour
    {
    }

    public class Sprite : Object
    {
        /// <summary>Host: a blank placeholder sprite.</summary>
        public Sprite(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        /// <summary>Host: a blank placeholder texture.</summary>
        public Texture(string name) { this.name = name; }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Stores the exposed parameters it is given.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_Params = new Dictionary<string, float>();

        /// <summary>Host: a mixer asset.</summary>
        public AudioMixer(string name) { this.name = name; }

        public bool SetFloat(string name, float value)
        {
            // Any name is stored and true returned; Unity returns false when the mixer exposes no
            // parameter by that name.
            m_Params[name] = value;
            return true;
        }

        /// <summary>
        /// Only values set through SetFloat are found; in Unity an exposed parameter also reads its
        /// value from the mixer asset before any SetFloat.
        /// </summary>
        public bool GetFloat(string name, out float value) { return m_Params.TryGetValue(name, out value); }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        /// <summary>Host: a placeholder clip.</summary>
        public VideoClip(string name) { this.name = name; }
    }

    /// <summary>Plays its clip until stopped (previews loop).</summary>
    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }
}
