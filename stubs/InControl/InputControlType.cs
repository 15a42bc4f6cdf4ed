// Stand-in for InControl's InputControlType: the gamepad controls the scripts read and the host feeds.
namespace InControl
{
    public enum InputControlType
    {
        None,
        LeftStickX, LeftStickY, RightStickX, RightStickY,
        LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight,
        RightStickUp, RightStickDown, RightStickLeft, RightStickRight,
        DPadUp, DPadDown, DPadLeft, DPadRight,
        LeftTrigger, RightTrigger, LeftBumper, RightBumper,
        LeftStickButton, RightStickButton,
        Action1, Action2, Action3, Action4,
        Command
    }
}
