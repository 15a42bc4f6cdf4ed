/*
 * Serialized data: a name in six languages, a video clip and an array of LevelInfo.
 */
using UnityEngine;
using UnityEngine.Video;

public class MPInfo : MonoBehaviour
{
    public string NameENG;
    public string NameSWE;
    public string NameFIN;
    public string NameKOR;
    public string NameCHI;
    public string NameFRA;
    public VideoClip Vid;
    public LevelInfo[] Levels;
}
