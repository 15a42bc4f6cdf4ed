// Stand-in for InControl's InputManager: one pad that is always there, stepped by the engine's frame.
namespace InControl
{
    public static class InputManager
    {
        private static readonly InputDevice device = new InputDevice();

        public static InputDevice ActiveDevice { get { return device; } }

        // Engine.Frame() calls this once a frame, after the keyboard latch and before any script:
        // the values set since last frame take effect, last frame's stay for WasPressed/WasReleased,
        // and a pending ListenForBindingReplacing takes this frame's key or pad press.
        internal static void NextFrame()
        {
            device.Commit();
            PlayerAction.ProcessListen(device);
        }

        // Engine.Reset() calls this: the pad at rest, no dead zones, no vibration, no listening.
        internal static void Reset()
        {
            device.Clear();
            PlayerAction.CancelListen();
        }
    }
}
