using UnityEngine;
using InControl;

/// <summary>
/// Static fields aren't owned by any scene object, so these values survive scene loads.
/// </summary>
public static class Globals //This is to save info between scenes
{
    public static int MaxLevel = 41; //this is the max level. It doesn't change, but it's not a const so it should be accessible from anywhere.
    public static InputDevice device; //Most recent device connected (gamepad or joycon), to check it's type, name, etc
    public static State CurrentState; //Playing or dead
    public static Mode CurrentMode; //Story, IF, IFendless, or MP

    public static int level; //Story level

    /// <summary>
    /// GetDressed uses this as an index into SaveCode's per-player clothing arrays.
    /// </summary>
    public static int Player; //Current player. 0 player1, 1 player2, -1 none.

    public static bool IsGamepad; //Using a gamepad or keyboard!
    public static bool GameRunning = false; //True if a game is running.
    public static bool Pause; //Game is paused.
    public static float StoredMasterVol; //Used for fading audio

    //IF RELATED
    public static int IFlvl; //Last IF Endless level.
    public static int[] IFlvls; //Levels per type of IF endless player's gone throught
    public static int IFlvlcount; //Number of IF Levels reached in an IF Endless
    
    //MP RELATED
    public static int[] MPWinner = new int[100]; //Which player won
    public static float[] MPDistance = new float[100]; //Total distance traveled
    public static float[] MPEndtime = new float[100]; //Total time taken to finish
    public static int MPlvl; //Last MP Level. 
    public static int[] MPlvls; //Levels visited in MP
    
}
