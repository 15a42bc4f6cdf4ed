/*
 * Drives an AudioSource's volume and pitch from a Rigidbody's motion each frame, taking components
 * from the same object when none are assigned.
 */
using UnityEngine;

public class RBAudio : MonoBehaviour {
	public Rigidbody RB;
	public AudioSource Audio;
	public bool MoveSound,RotSound,PitchToo;
	public float SoundAmp,PitchAmp;
	// Use this for initialization
	void Start () {
		if (RB==null)
		{
			RB=GetComponent<Rigidbody>();
		}
		if (Audio==null)
		{
			Audio=GetComponent<AudioSource>();
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (MoveSound)
		{
			Audio.volume=RB.velocity.magnitude*SoundAmp;
		}
		if (RotSound)
		{
			// When MoveSound and RotSound are both set, this later assignment wins, so volume
			// follows spin rather than travel.
			Audio.volume=RB.angularVelocity.magnitude*SoundAmp;
		}
		if (PitchToo)
		{
			Audio.pitch=RB.velocity.magnitude*PitchAmp;
		}
	}
}
