/*
 * Plays an impact sound from this object's AudioSource when a collision starts and tracks whether
 * the object is touching something. When RB is set, the volume comes from the rigidbody's linear
 * or angular speed. SpecificCol chooses between two cases: react to any collider not tagged
 * NoColl, or react only to objects named like SpecificCol.
 */
using UnityEngine;

public class CollisionSound : MonoBehaviour {

	public bool Colliding;
	public Rigidbody RB;
	/// <summary>
	/// Divisor for the speed-based volume: a speed of 6 with divVal 10 gives a volume of 0.6.
	/// </summary>
	public float divVal;
	public bool VolByRot;

	public bool PrintColl;


	/// <summary>
	/// Matched by object name rather than by reference, so any object with the same name also
	/// triggers the sound.
	/// </summary>
	public Collider SpecificCol;

	void OnCollisionEnter (Collision col) {

		// any collision

		if (SpecificCol == null) {

			// A sound that is still playing is not restarted, so rapid contacts give one sound.
			if (this.GetComponent<AudioSource>().isPlaying == false 
				&& col.transform.tag != "NoColl") {

				// Without RB, the volume stays at its last value.
				if (RB != null) {
					if (VolByRot == true) {
						GetComponent<AudioSource> ().volume = RB.angularVelocity.magnitude / divVal;
					} else {
						GetComponent<AudioSource> ().volume = RB.velocity.magnitude / divVal;
					}
				}

				this.GetComponent<AudioSource>().Play ();

				if (PrintColl == true) {
					print (transform.name + " is colliding with " + col.gameObject.name);
				}
			}

			// Set even when the sound was skipped because it was already playing.
			Colliding = true;

		} else {

			// only specific

			if (col.gameObject.name == SpecificCol.gameObject.name) {

				if (this.GetComponent<AudioSource>().isPlaying == false) {

					if (RB != null) {
						if (VolByRot == true) {
							GetComponent<AudioSource> ().volume = RB.angularVelocity.magnitude / divVal;
						} else {
							GetComponent<AudioSource> ().volume = RB.velocity.magnitude / divVal;
						}
					}

					this.GetComponent<AudioSource>().Play ();

					if (PrintColl == true) {
						print (transform.name + " is colliding with " + col.gameObject.name);
					}
				}

				Colliding = true;

			}

		}

	}

	void OnCollisionStay () {

		Colliding = true;

	}

	void OnCollisionExit (Collision col) {

		// Any single contact ending clears the flag, even if other contacts remain.
		Colliding = false;

	}

}
