/*
 * The first time an object named Guy-Torso enters this trigger, plays a splash sound and moves the
 * Splash particle effect to Guy's position and plays it.
 */
using UnityEngine;

public class CollisionSoundOcean : MonoBehaviour {

	public bool Colliding;

	private bool Splashed;

	GameObject Guy;
	GameObject Splash;
	
	// Use this for initialization
	void Start () {
		
		Guy = GameObject.Find ("Guy");
		Splash = GameObject.Find ("Splash");

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter (Collider other) {

		// Splashed latches, so later entries do nothing.
		if (other.name == "Guy-Torso" && Splashed == false) {
			Splash.transform.position = Guy.transform.position;
			GetComponent<AudioSource> ().Play ();
			Splash.GetComponent<ParticleSystem>().Play ();
			Debug.Log ("splash!");
			Colliding = true;
			Splashed = true;
		}

	}

}
