// Stand-in for Unity's keyboard and mouse input: the host (player or test) says which keys are held
// and how the mouse moved, and each frame latches that state so GetKey, GetKeyDown, GetKeyUp,
// anyKey, anyKeyDown, GetAxis("Mouse X"/"Mouse Y") and GetMouseButtonDown read it as Unity's do.
// As in Unity, anyKey and anyKeyDown also count the pad's buttons (Unity's joystick buttons).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Comma, Minus, Period,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0, Mouse1
    }

    public static class Input
    {
        static HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_Previous = new HashSet<KeyCode>();
        static float s_PendingX, s_PendingY, s_MouseX, s_MouseY;

        /// <summary>Host: hold or release a key from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
            {
                s_Pending.Add(key);
            }
            else
            {
                s_Pending.Remove(key);
            }
        }

        /// <summary>Host: mouse movement for the next frame only.</summary>
        public static void SetMouseAxes(float dx, float dy)
        {
            s_PendingX = dx;
            s_PendingY = dy;
        }

        internal static void Latch()
        {
            s_Previous = s_Held;
            s_Held = new HashSet<KeyCode>(s_Pending);
            s_MouseX = s_PendingX;
            s_MouseY = s_PendingY;
            s_PendingX = s_PendingY = 0;
        }

        internal static void Reset()
        {
            s_Pending.Clear();
            s_Held.Clear();
            s_Previous.Clear();
            s_PendingX = s_PendingY = s_MouseX = s_MouseY = 0;
        }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Held.Contains(key) && !s_Previous.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !s_Held.Contains(key) && s_Previous.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        /// <summary>Keys, mouse buttons and pad buttons alike, as in Unity.</summary>
        public static bool anyKey { get { return s_Held.Count > 0 || InControl.InputManager.ActiveDevice.AnyButton; } }

        public static bool anyKeyDown
        {
            get
            {
                if (InControl.InputManager.ActiveDevice.AnyButtonWasPressed)
                {
                    return true;
                }
                foreach (KeyCode k in s_Held)
                {
                    if (!s_Previous.Contains(k))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>Only the mouse axes exist; any other axis reads 0.</summary>
        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse X" ? s_MouseX : axisName == "Mouse Y" ? s_MouseY : 0f;
        }
    }
}
