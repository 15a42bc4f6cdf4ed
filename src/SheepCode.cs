/*
 * Plays the sound and animation once when the state becomes Lost, and Startline re-arms it.
 */
using UnityEngine;

public class SheepCode : MonoBehaviour {

	bool Bleated;

	public Animation anim;

	void Update () {
		if (Globals.CurrentState == State.Startline) {
			Bleated = false;
		}
		if (Globals.CurrentState == State.Lost && !Bleated) {
			gameObject.GetComponent<AudioSource>().Play();
			anim.Play();
			Bleated = true;
		}
	}
}
