/*
 * Plays the attached sound each time this object starts touching an object named Cube1.
 */
using UnityEngine;

public class CollisionSoundPlank : MonoBehaviour {

	public bool Colliding;

	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter (Collision col) {
		
		if (col.gameObject.name == "Cube1") {
		
			GetComponent<AudioSource> ().Play ();
				
		}
		
	}

	void OnCollisionExit (Collision col) {
	}

}
