// Stand-in for InControl's binding sources: what an action is bound to, a key or a pad control.
namespace InControl
{
    public abstract class BindingSource
    {
        public abstract string Name { get; }
        internal abstract string Code { get; } // the form kept by PlayerActionSet.Save

        internal static BindingSource FromCode(string code)
        {
            Key key;
            InputControlType control;
            if (code.StartsWith("K:") && System.Enum.TryParse(code.Substring(2), out key))
                return new KeyBindingSource(key);
            if (code.StartsWith("P:") && System.Enum.TryParse(code.Substring(2), out control))
                return new DeviceBindingSource(control);
            return null;
        }
    }

    /// <summary>
    /// This stub binds one key only, unlike InControl's KeyBindingSource, which holds a key
    /// combination that can include modifier keys.
    /// </summary>
    public class KeyBindingSource : BindingSource
    {
        public readonly Key Key;
        public KeyBindingSource(Key key) { Key = key; }
        public override string Name { get { return Key.ToString(); } }
        internal override string Code { get { return "K:" + Key; } }
    }

    public class DeviceBindingSource : BindingSource
    {
        public readonly InputControlType Control;
        public DeviceBindingSource(InputControlType control) { Control = control; }
        public override string Name { get { return Control.ToString(); } }
        internal override string Code { get { return "P:" + Control; } }
    }
}
