// Stand-in for InControl's InputDevice: the one gamepad, fed by the host through SetControl.
using System;
using T = InControl.InputControlType;

namespace InControl
{
    public class InputDevice
    {
        private static readonly int Count = Enum.GetValues(typeof(T)).Length;

        internal float[] current = new float[Count];
        internal float[] previous = new float[Count];
        private readonly float[] pending = new float[Count];
        private readonly InputControl[] controls = new InputControl[Count];

        internal InputDevice()
        {
            for (int i = 1; i < Count; i++)
            {
                T type = (T)i;
                string name = type.ToString();
                if (type < T.LeftStickUp || type > T.RightStickRight)
                {
                    controls[i] = new InputControl(this, type, 1, type <= T.RightStickY);
                    continue;
                }
                // A stick direction reads its stick's axis, on the side it names.
                bool vertical = name.EndsWith("Up") || name.EndsWith("Down");
                bool positive = name.EndsWith("Up") || name.EndsWith("Right");
                string axis = name.Substring(0, name.IndexOf("Stick") + 5) + (vertical ? "Y" : "X");
                controls[i] = new InputControl(this, Enum.Parse<T>(axis), positive ? 1 : -1, false);
            }
        }

        internal InputControl GetControl(T type) => controls[(int)type];

        public InputControl LeftStickX => GetControl(T.LeftStickX);
        public InputControl LeftStickY => GetControl(T.LeftStickY);
        public InputControl RightStickX => GetControl(T.RightStickX);
        public InputControl RightStickY => GetControl(T.RightStickY);
        public InputControl LeftStickUp => GetControl(T.LeftStickUp);
        public InputControl LeftStickDown => GetControl(T.LeftStickDown);
        public InputControl LeftStickLeft => GetControl(T.LeftStickLeft);
        public InputControl LeftStickRight => GetControl(T.LeftStickRight);
        public InputControl RightStickUp => GetControl(T.RightStickUp);
        public InputControl RightStickDown => GetControl(T.RightStickDown);
        public InputControl RightStickLeft => GetControl(T.RightStickLeft);
        public InputControl RightStickRight => GetControl(T.RightStickRight);
        public InputControl DPadUp => GetControl(T.DPadUp);
        public InputControl DPadDown => GetControl(T.DPadDown);
        public InputControl DPadLeft => GetControl(T.DPadLeft);
        public InputControl DPadRight => GetControl(T.DPadRight);
        public InputControl LeftTrigger => GetControl(T.LeftTrigger);
        public InputControl RightTrigger => GetControl(T.RightTrigger);
        public InputControl LeftBumper => GetControl(T.LeftBumper);
        public InputControl RightBumper => GetControl(T.RightBumper);
        public InputControl LeftStickButton => GetControl(T.LeftStickButton);
        public InputControl RightStickButton => GetControl(T.RightStickButton);
        public InputControl Action1 => GetControl(T.Action1);
        public InputControl Action2 => GetControl(T.Action2);
        public InputControl Action3 => GetControl(T.Action3);
        public InputControl Action4 => GetControl(T.Action4);
        public InputControl Command => GetControl(T.Command);

        public bool CommandWasPressed => Command.WasPressed;

        // Some button (not a stick or trigger) is held: DPad, bumpers, stick buttons, actions, Command.
        public bool AnyButton => Buttons(c => c.IsPressed);

        // Some button went down this frame.
        public bool AnyButtonWasPressed => Buttons(c => c.WasPressed);

        private bool Buttons(Func<InputControl, bool> test)
        {
            for (T t = T.DPadUp; t <= T.Command; t++)
                if (t != T.LeftTrigger && t != T.RightTrigger && test(GetControl(t))) return true;
            return false;
        }

        // The pad is in use this frame: some control is not at rest.
        public bool IsActive => Array.Exists(current, v => v != 0);

        // What the last Vibrate call asked for (for the host and tests).
        public float LeftVibration { get; private set; }
        public float RightVibration { get; private set; }

        public void Vibrate(float leftMotor, float rightMotor)
        {
            LeftVibration = leftMotor;
            RightVibration = rightMotor;
        }

        // Host feeding: the control reads value from the next frame on, until set again.
        // A stick direction sets its axis (Up/Right positive, Down/Left negative); setting it to 0
        // centres the axis only when the axis points that way.
        public void SetControl(T type, float value)
        {
            if (type == T.None) return;
            InputControl c = GetControl(type);
            int i = (int)c.Source;
            if (value != 0) pending[i] = c.Sign * value;
            else if (c.Source == type || pending[i] * c.Sign > 0) pending[i] = 0;
        }

        internal void Commit()
        {
            Array.Copy(current, previous, Count);
            Array.Copy(pending, current, Count);
        }

        internal void Clear()
        {
            Array.Clear(current);
            Array.Clear(previous);
            Array.Clear(pending);
            foreach (InputControl c in controls) if (c != null) c.LowerDeadZone = 0;
            LeftVibration = RightVibration = 0;
        }
    }
}
