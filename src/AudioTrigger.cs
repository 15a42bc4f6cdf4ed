using UnityEngine;

/// <summary>
/// A trigger tagged AudioTrigger; StiltCode calls PlayAudio when the Fella enters it.
/// </summary>
public class AudioTrigger : MonoBehaviour
{
    public void PlayAudio()
    {
        GetComponent<AudioSource>().Play();
    }
}
