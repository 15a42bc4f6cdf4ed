using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// A level's names per language, its preview clip and whether Iron Fella leaves it out.
/// </summary>
public class LevelInfo : MonoBehaviour
{
    public string NameENG;
    public string NameSWE;
    public string NameFIN;
    public string NameKOR;
    public string NameCHI;
    public string NameFRA;
    public VideoClip Vid;
    public bool IFExclude;
}
