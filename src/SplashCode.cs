/*
 * Drives one shared splash particle system and its sound when the object named Guy-Torso enters
 * this trigger. On Startline it takes the StiltCode of CL.Fella. That object's rigidbody speed,
 * read a moment after contact, sets the burst's emission, particle size, speed and lifetime and
 * the sound volume. Emission then decays each physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashCode : MonoBehaviour {

	CurrentLevel CL;
	StiltCode SC;

	GameObject SplashMain;
	ParticleSystem.EmissionModule SplashMainEmission;
	ParticleSystem.MainModule SplashMainMain;

	bool Splashed;

    IEnumerator coroutine;

	void Start () {
		CL = GameObject.Find ("LevelStuff").GetComponent<CurrentLevel>();

		SplashMain = GameObject.Find ("Splash_Main");
		SplashMainEmission = SplashMain.GetComponent<ParticleSystem>().emission;
		// Emission starts off; bursts come only from WaitAndPrint.
		SplashMainEmission.rateOverTime = 0;

		SplashMainMain = SplashMain.GetComponent<ParticleSystem>().main;
	}
	
	void FixedUpdate () {
		if (Globals.CurrentState == State.Startline) {
            // Splashed is re-armed only after SC was cleared by a state other than Startline,
            // Playing, Won and Lost, so the sound plays once until then.
            if (SC == null) {
                Splashed = false;
            }
			SC = CL.Fella.GetComponent<StiltCode> ();
		} else if (Globals.CurrentState != State.Playing && Globals.CurrentState != State.Won && Globals.CurrentState != State.Lost) {
			SC = null;
		}

		if (SplashMainEmission.rateOverTime.constant > 1) {
			// The rate falls by 8000 per second, so a rate of 1000 is gone in an eighth of a
			// second.
			SplashMainEmission.rateOverTime = SplashMainEmission.rateOverTime.constant - Time.deltaTime * 8000;
		} else {
			SplashMainEmission.rateOverTime = 0;
		}
	}

	void OnTriggerEnter(Collider col)
	{
        if (col.gameObject.name == "Guy-Torso")
        {
            print(col.gameObject.name);
            // The splash is placed at the torso's horizontal position and at the height of this
            // trigger box's centre.
            SplashMain.transform.position = new Vector3(col.gameObject.transform.position.x, transform.position.y + GetComponent<BoxCollider>().center.y, col.gameObject.transform.position.z);
        
            coroutine = WaitAndPrint(0.01f);
            StartCoroutine(coroutine);
        }
	}

	IEnumerator WaitAndPrint(float waitTime) {
		yield return new WaitForSeconds(waitTime);

		// Example: speed 10 gives rate 1000, start speed 7, size 2, lifetime 1.5 and, on the first
		// splash, volume 0.5.
		SplashMainEmission.rateOverTime = SC.RB.velocity.magnitude * 100;
		SplashMainMain.startSpeed = SC.RB.velocity.magnitude * 0.7f;
		SplashMainMain.startSize = SC.RB.velocity.magnitude * 0.2f;
		SplashMainMain.startLifetime = SC.RB.velocity.magnitude * 0.15f;
		
		if (!Splashed) {
			Debug.Log("Splash!");
			SplashMain.GetComponent<AudioSource>().volume = SC.RB.velocity.magnitude * 0.05f;
			SplashMain.GetComponent<AudioSource>().Play();
			Splashed = true;
		}
	}
}
