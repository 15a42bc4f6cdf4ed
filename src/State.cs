/// <summary>
/// Where the current level is. Intro, Ready and Startmenu are one state: CurrentLevel.StartIntro
/// sets it, CurrentLevel waits in it for the start input, GameUI shows the level name and the Start
/// button in it, and SmoothFollow spins the camera in it.
/// </summary>
public enum State
{
    Intro,
    Ready = Intro,
    Startmenu = Intro,
    Startline,
    Playing,
    Won,
    Lost,
    Other
}
