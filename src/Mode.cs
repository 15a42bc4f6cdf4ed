/// <summary>
/// What kind of game runs. SP, Speedrun and Normal are one mode, the campaign: the menus set SP,
/// CurrentLevel reads Speedrun and GameUI and LvlEnding read Normal.
/// </summary>
public enum Mode
{
    SP,
    Speedrun = SP,
    Normal = SP,
    Iron,
    MP,
    LevelCam
}
