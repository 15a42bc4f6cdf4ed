using UnityEngine;

/// <summary>
/// Plays the splash sound and particles on the first trigger entry by anything.
/// </summary>
public class CollisionSoundWater : MonoBehaviour {

	public bool Colliding;

	private bool Splashed;

	GameObject Splash;
	
	// Use this for initialization
	void Start () {
		
		Splash = GameObject.Find ("Splash");

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter (Collider other) {

		// Splashed stays true afterwards, so only the first entry splashes.
		if (Splashed == false) {
			GetComponent<AudioSource> ().Play ();
			Splash.GetComponent<ParticleSystem>().Play ();
			Debug.Log ("splash!");
			Colliding = true;
			Splashed = true;
		}
	}

}
