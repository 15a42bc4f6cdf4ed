/*
 * Plays an impact sound chosen by the struck object's layer, with the volume set by rigidbody
 * speed and a recovery timer.
 */
using UnityEngine;

public class CollisionStiltSound : MonoBehaviour {

	public bool Colliding;
	public Rigidbody RB;
	private float divVal = 0.15f;
	private float impacttime;
	public AudioSource[] Audios;
	private int materialtype;

	private bool PrintColl;

	void Update () {

		// Climbs by frame time and is pinned at 1.
		if (impacttime < 0.95f) {
			impacttime += Time.deltaTime;
		} else {
			impacttime = 1;
		}

	}

	void OnCollisionEnter (Collision col) {
		
		// any collision
		if (col.transform.tag != "NoColl") {
						
			// Layers 13–16 pick sounds 1–4 and other layers pick sound 0, so Audios needs five
			// entries.
			if (col.gameObject.layer == 13) {
				materialtype = 1;
			} else if (col.gameObject.layer == 14) {
				materialtype = 2;
			} else if (col.gameObject.layer == 15) {
				materialtype = 3;
			} else if (col.gameObject.layer == 16) {
				materialtype = 4;
			} else {
				materialtype = 0;
			}

			if (impacttime > 0.1f) {

				// For example, a speed of 4 with impacttime 0.5 gives 4 × 0.15 × 0.5 = 0.3, so
				// hits soon after a sound are quieter.
				Audios [materialtype].volume = RB.velocity.magnitude * divVal * impacttime;
				Audios [materialtype].Play ();

				// About 0.4 s must pass before the timer exceeds 0.1 again.
				impacttime = -0.3f;
			}

			Colliding = true;

			if (PrintColl == true) {
				print (transform.name + " is colliding with " + col.gameObject.name + ", materialtype: " + materialtype);
			}
		}
	}

	void OnCollisionStay () {

		Colliding = true;

	}

	void OnCollisionExit (Collision col) {

		Colliding = false;

	}

}
