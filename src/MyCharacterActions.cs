using InControl;

/// <summary>
/// The game's rebindable actions. Controls reaches them through Actions by position, so the order
/// they are created in is fixed: Left 0, Right 1, Forward 2, Back 3, Crouch 4, Use 5, Bail 6,
/// Retry 7. Each has a key binding first and a gamepad binding second.
/// </summary>
public class MyCharacterActions : PlayerActionSet
{
    public PlayerAction Left;
    public PlayerAction Right;
    public PlayerAction Forward;
    public PlayerAction Back;
    public PlayerAction Crouch;
    public PlayerAction Use;
    public PlayerAction Bail;
    public PlayerAction Retry;

    public MyCharacterActions()
    {
        Left = CreatePlayerAction("Left");
        Right = CreatePlayerAction("Right");
        Forward = CreatePlayerAction("Forward");
        Back = CreatePlayerAction("Back");
        Crouch = CreatePlayerAction("Crouch");
        Use = CreatePlayerAction("Use");
        Bail = CreatePlayerAction("Bail");
        Retry = CreatePlayerAction("Retry");
    }

    /// <summary>
    /// The defaults follow what StiltCode and CurrentLevel read: A/D and the triggers lift the
    /// stilts, W/S and the left stick lean, Space/A starts, N/X skips, R/Y retries.
    /// </summary>
    public static MyCharacterActions CreateWithDefaultBindings()
    {
        MyCharacterActions actions = new MyCharacterActions();

        actions.Left.AddDefaultBinding(Key.A);
        actions.Left.AddDefaultBinding(InputControlType.LeftTrigger);
        actions.Right.AddDefaultBinding(Key.D);
        actions.Right.AddDefaultBinding(InputControlType.RightTrigger);
        actions.Forward.AddDefaultBinding(Key.W);
        actions.Forward.AddDefaultBinding(InputControlType.LeftStickUp);
        actions.Back.AddDefaultBinding(Key.S);
        actions.Back.AddDefaultBinding(InputControlType.LeftStickDown);
        actions.Crouch.AddDefaultBinding(Key.C);
        actions.Crouch.AddDefaultBinding(InputControlType.Action2);
        actions.Use.AddDefaultBinding(Key.Space);
        actions.Use.AddDefaultBinding(InputControlType.Action1);
        actions.Bail.AddDefaultBinding(Key.N);
        actions.Bail.AddDefaultBinding(InputControlType.Action3);
        actions.Retry.AddDefaultBinding(Key.R);
        actions.Retry.AddDefaultBinding(InputControlType.Action4);

        return actions;
    }
}
