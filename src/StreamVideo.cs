using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// Plays a level's preview clip on this object's VideoPlayer.
/// </summary>
public class StreamVideo : MonoBehaviour
{
    public void PlayVid(VideoClip clip)
    {
        VideoPlayer videoPlayer = GetComponent<VideoPlayer>();
        videoPlayer.clip = clip;
        videoPlayer.Play();
    }
}
