/*
 * Plays one randomly chosen clip on start and, if StopAfterIntro is set, stops animation whenever
 * the global state is Startline.
 */
using UnityEngine;

public class RandomAnim : MonoBehaviour
{
	public AnimationClip[] animclips;
	public bool StopAfterIntro;
	void Start ()
	{
		// The int Random.Range excludes its upper bound, so every index is valid; the clip is
		// played by name.
		GetComponent<Animation>().Play(animclips[Random.Range(0,animclips.Length)].name,PlayMode.StopAll);
	}
	void Update ()
	{
		if (StopAfterIntro && Globals.CurrentState==State.Startline)
		{
			GetComponent<Animation>().Stop();
		}
	}
}
