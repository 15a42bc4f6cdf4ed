// Stand-in for InControl's InputControl: one control of the pad, read as a value or a button.
using System;

namespace InControl
{
    public class InputControl
    {
        private readonly InputDevice device;
        internal readonly InputControlType Source; // the stored value this control reads
        internal readonly float Sign;              // -1 for the Down/Left directions of an axis
        private readonly bool signed;              // a whole axis; otherwise only the positive side counts

        // Below this magnitude the control reads 0.
        public float LowerDeadZone;

        internal InputControl(InputDevice device, InputControlType source, float sign, bool signed)
        {
            this.device = device;
            Source = source;
            Sign = sign;
            this.signed = signed;
        }

        private float Read(float[] values)
        {
            float v = values[(int)Source] * Sign;
            if (!signed && v < 0) v = 0;
            return Math.Abs(v) < LowerDeadZone ? 0 : v;
        }

        public float Value => Read(device.current);
        public bool IsPressed => Value != 0;
        public bool WasPressed => IsPressed && Read(device.previous) == 0;
        public bool WasReleased => !IsPressed && Read(device.previous) != 0;

        public static implicit operator bool(InputControl control) => control != null && control.IsPressed;
        public static implicit operator float(InputControl control) => control == null ? 0 : control.Value;
    }
}
