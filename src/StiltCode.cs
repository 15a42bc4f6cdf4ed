/*
 * Drives a character balanced on two hinged stilts. NewStart looks up the level object, hinge
 * joints, child rigidbodies, audio sources and tinted renderers by child index, and must run
 * before FixedUpdate, Update or the collision callbacks read them. While the global state is
 * Playing, each physics step rights the body with torques and eases each stilt's lift toward a
 * target set by triggers, mouse buttons or keys. It also swings the stilts with torque whose
 * strength depends on whether each foot's CollisionStiltSound reports contact. Update turns
 * landing speeds into gamepad rumble and a falling sound, and the collision and trigger callbacks
 * set Colliding, switch the state to Lost and move the camera.
 */
using System;
using UnityEngine;

public class StiltCode : MonoBehaviour
{
	/// <summary>
	/// Used as Lerp rates multiplied by Time.deltaTime, so a stilt rises toward its target faster
	/// than it drops back.
	/// </summary>
	float LiftSpeed = 7f;
	float LowerSpeed = 5f;
	/// <summary>
	/// adjustSpeed scales raw mouse movement; adjustSpeedDown is the base swing strength for a
	/// grounded foot and adjustSpeedUp for a foot in the air.
	/// </summary>
	float adjustSpeed = 110f;
	float adjustSpeedDown = 120f;
	float adjustSpeedUp = 70f;
	/// <summary>
	/// Filled in GetComponents order; HJ[0]'s anchor follows L_Lift and HJ[1]'s follows R_Lift.
	/// </summary>
	private HingeJoint[] HJ;
	public Rigidbody RB, Stilt_L, Stilt_L_Foot, Stilt_R, Stilt_R_Foot;
	float LStrain, RStrain;
	GameObject Torso;
	CurrentLevel CL;
	/// <summary>
	/// Set by OnCollisionEnter for contacts outside the NoColl tag and layer 17, and cleared by any
	/// OnCollisionExit.
	/// </summary>
	public bool Colliding;
	public Vector3 ColPoint;
	AudioSource Audio_Wind, Audio_aaaaa, Audio_strain;
	public AudioSource[] Audio_Oww;
	int RandomOww;
	/// <summary>
	/// Multiplies the volume of the strain, scream and impact sounds; entering Water sets it to 0,
	/// muting them.
	/// </summary>
	public float AudioMod;
	public MeshRenderer[] EmbObjs;
	bool StiltsOnGround;

	// Use this for initialization
	public void NewStart ()
	{
		CL = GameObject.Find("LevelStuff").GetComponent<CurrentLevel>();

		HJ = GetComponents<HingeJoint>();
		RB = gameObject.GetComponent<Rigidbody>();

		// Child layout the rest of the class relies on: child 0 is the torso, 1 and 2 the left and
		// right stilts, each with its foot as child 0, and child 4 holds the audio sources at
		// indices 0, 2 and 3.
		Audio_Wind = transform.GetChild(4).GetChild(0).GetComponent<AudioSource>();
		Audio_aaaaa = transform.GetChild(4).GetChild(2).GetComponent<AudioSource>();
		Audio_strain = transform.GetChild(4).GetChild(3).GetComponent<AudioSource>();
		AudioMod = 1f;

		Stilt_L = transform.GetChild(1).GetComponent<Rigidbody>();
		Stilt_R = transform.GetChild(2).GetComponent<Rigidbody>();
		Stilt_L_Foot = Stilt_L.transform.GetChild(0).GetComponent<Rigidbody>();
		Stilt_R_Foot = Stilt_R.transform.GetChild(0).GetComponent<Rigidbody>();
		Torso = transform.GetChild(0).gameObject;

		EmbObjs = new MeshRenderer[4];

		EmbObjs[0] = transform.GetChild(0).GetChild(1).GetComponent<MeshRenderer>();	// Head
		EmbObjs[1] = transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<MeshRenderer>();	// Hat
		EmbObjs[2] = transform.GetChild(1).GetChild(2).GetChild(1).GetComponent<MeshRenderer>();	// Left Shoe
		EmbObjs[3] = transform.GetChild(2).GetChild(2).GetChild(1).GetComponent<MeshRenderer>();	// Right Shoe

		// The tint is only applied when winNo is 0.
		if (CL.winNo == 0)
		{
			SetEmb();
		}
	}

	void SetEmb()
	{
		foreach (MeshRenderer ObjEmb in EmbObjs)
		{
			// Red stays at 1 while green and blue fall with attempts: 10 attempts give green 0.875
			// and blue 0.9375, and from 20 attempts on both sit at their floors of 0.75 and 0.875.
			ObjEmb.material.color = new Color (1f, Mathf.Clamp(1f - (CL.attempts / 80f), 0.75f, 1f), Mathf.Clamp(1f - (CL.attempts / 160f), 0.875f, 1f));
		}

		print("attempt: " + CL.attempts + " | embarrasement: " + transform.GetChild(2).GetChild(2).GetChild(1).GetComponent<MeshRenderer>().material.color);
	}

	private float Velocity, TopVelocity, StiltRotAvg;

	private float L_StickVal, L_Lift;
	public float L_LiftTarget;

	private float R_StickVal, R_Lift;
	public float R_LiftTarget;

	/// <summary>
	/// A value of -1 marks a foot or body that is not touching anything, so the next contact
	/// samples a fresh rumble strength.
	/// </summary>
	private float vibtimerL, vibtimerR, FellaVib;

	private float Push, ExtraPush, leanval, Mousemove;

	private float adjustSpeedGPL, adjustSpeedGPR;

	void FixedUpdate ()
	{
		Velocity = RB.velocity.magnitude;

		// Heavy drag caps speed only while Playing; in every other case normal drag is restored
		// each step.
		if ((Velocity > CL.MaxVelocity) && (Globals.CurrentState == State.Playing))
		{
			print("Max Velocity exceeded");
			RB.drag = 50f;
			RB.angularDrag = 50f;
		}
		else
		{
			RB.drag = 0.3f;
			RB.angularDrag = 10f;
		}

		if (Audio_Wind != null)
		{
			// Wind volume grows with speed, reaching 1 at 20 units per second.
			Audio_Wind.volume = Velocity / 20;
		}

		if (Globals.CurrentState == State.Playing)
		{
			// Pitch is only pushed back while |w| exceeds 0.85, that is within about 63 degrees of
			// upright; both signs of w are checked because q and -q are the same rotation. Past
			// that the body can fall over.
			if (transform.rotation.w > 0.85f)
			{
				RB.AddRelativeTorque((transform.right * -transform.rotation.x) * 5000f);
			}

			if (transform.rotation.w < -0.85f)
			{
				RB.AddRelativeTorque((transform.right * transform.rotation.x)* 5000f);
			}

			// Yaw and roll are always pushed back toward zero, whatever the pitch.
			RB.AddRelativeTorque((transform.up * -transform.rotation.y)* 10000f);
			RB.AddRelativeTorque((transform.forward * -transform.rotation.z)* 10000f);

			// For a pure pitch of angle a, w*x equals sin(a)/2, so leanval is 10*|sin a|: a 30
			// degree lean gives 5.
			leanval = Mathf.Abs(transform.rotation.w * transform.rotation.x) * 20;

			if (L_Lift < L_LiftTarget)
			{
				L_Lift = Mathf.Lerp(L_Lift, L_LiftTarget, Time.deltaTime * LiftSpeed);
			}
			else
			{
				L_Lift = Mathf.Lerp(L_Lift, L_LiftTarget, Time.deltaTime * LowerSpeed);
			}

			if (R_Lift < R_LiftTarget)
			{
				R_Lift = Mathf.Lerp(R_Lift, R_LiftTarget, Time.deltaTime * LiftSpeed);
			}
			else
			{
				R_Lift = Mathf.Lerp(R_Lift, R_LiftTarget, Time.deltaTime * LowerSpeed);
			}

			// Moving each hinge anchor along y is what physically raises the stilt.
			HJ[0].anchor = new Vector3 (0f, L_Lift, 0f);
			HJ[1].anchor = new Vector3 (0f, R_Lift, 0f);
			Push = (L_StickVal / 2000) + (R_StickVal / 2000);
			// Shifts and rolls the torso toward the lifted side: L_Lift 1 and R_Lift 0 give an x
			// offset of -0.125 and a 5 degree roll.
			Torso.transform.localPosition = new Vector3 ((-L_Lift / 8) + (R_Lift / 8), 0, -Push);
			Torso.transform.localEulerAngles = new Vector3 (0, 0, (L_Lift * 5) - (R_Lift * 5));

			// A grounded foot gets a longer collider and drag 10, and leaning weakens its swing:
			// leanval 5 gives 120 - 25 = 95, against 70 + 5 = 75 for a foot in the air.
			if (Stilt_L_Foot.GetComponent<CollisionStiltSound>().Colliding == true)
			{
				adjustSpeedGPL = adjustSpeedDown - (leanval * 5);
				Stilt_L_Foot.transform.localScale = new Vector3 (.2f, .2f, .4f);
				Stilt_L_Foot.drag = 10f;

				// Strain only builds once the stilt's quaternion x passes 0.5, about 60 degrees of
				// pitch; otherwise it decays and snaps to 0 below 0.05.
				if (Mathf.Abs(Stilt_L.transform.rotation.x) > 0.5f)
				{
					LStrain = Mathf.Lerp(LStrain, (L_StickVal * Stilt_L.transform.rotation.x/90), Time.deltaTime * 5) - (0.04f * AudioMod);
				}
				else if (LStrain > 0.05f)
				{
					LStrain = Mathf.Lerp(LStrain, 0f, Time.deltaTime * 2) * AudioMod;
				}
				else
				{
					LStrain = 0f;

				}
			}
			else
			{
				adjustSpeedGPL = adjustSpeedUp + leanval;
				Stilt_L_Foot.transform.localScale = new Vector3 (.2f, .2f, .1f);
				Stilt_L_Foot.drag = 0f;

				if (LStrain > 0.05f)
				{
					LStrain = Mathf.Lerp(LStrain, 0f, Time.deltaTime * 2) * AudioMod;
				}
				else
				{
					LStrain = 0f;

				}
			}

			if (Stilt_R_Foot.GetComponent<CollisionStiltSound>().Colliding == true)
			{
				adjustSpeedGPR = adjustSpeedDown - (leanval * 5);
				Stilt_R_Foot.transform.localScale = new Vector3 (.2f, .2f, .4f);
				Stilt_R_Foot.drag = 10f;

				if (Mathf.Abs(Stilt_R.transform.rotation.x) > 0.5f)
				{
					RStrain = Mathf.Lerp(RStrain, (R_StickVal * Stilt_R.transform.rotation.x/90), Time.deltaTime * 5) - (0.04f * AudioMod);
				}
				else if (RStrain > 0.05f)
				{
					RStrain = Mathf.Lerp(RStrain, 0f, Time.deltaTime * 2) * AudioMod;
				}
				else
				{
					RStrain = 0f;
				}
			}
			else
			{
				adjustSpeedGPR = adjustSpeedUp + leanval;
				Stilt_R_Foot.transform.localScale = new Vector3 (.2f, .2f, .1f);
				Stilt_R_Foot.drag = 0f;

				if (RStrain > 0.05f)
				{
					RStrain = Mathf.Lerp(RStrain, 0f, Time.deltaTime * 2) * AudioMod;
				}
				else
				{
					RStrain = 0f;
				}
			}

			if (Globals.IsGamepad == true)
			{
				// Each trigger below 0.1 turns off the spring of the other joint index, HJ[1] for
				// the left trigger and HJ[0] for the right.
				L_LiftTarget = Globals.device.LeftTrigger.Value;
				R_LiftTarget = Globals.device.RightTrigger.Value;

				if (L_LiftTarget < 0.1f)
				{
					HJ[1].useSpring = false;
				}
				else
				{
					HJ[1].useSpring = true;
				}

				if (R_LiftTarget < 0.1f)
				{
					HJ[0].useSpring = false;
				}
				else
				{
					HJ[0].useSpring = true;
				}

				// Stick input is scaled by the current swing strength and smoothed at rate 10, so
				// grounded and airborne stilts respond differently.
				L_StickVal = Mathf.Lerp(L_StickVal, Globals.device.LeftStickY * adjustSpeedGPL, Time.deltaTime * 10);
				R_StickVal = Mathf.Lerp(R_StickVal, Globals.device.RightStickY * adjustSpeedGPR, Time.deltaTime * 10);

				// GetInt returns 0 when the key is missing, so the non-inverted torque is the
				// default.
				if (PlayerPrefs.GetInt("Options_Inv") == 0)
				{
					Stilt_L.AddRelativeTorque(transform.right * -L_StickVal, ForceMode.Acceleration);
					Stilt_R.AddRelativeTorque(transform.right * -R_StickVal, ForceMode.Acceleration);
				}
				else
				{
					Stilt_L.AddRelativeTorque(transform.right * L_StickVal, ForceMode.Acceleration);
					Stilt_R.AddRelativeTorque(transform.right * R_StickVal, ForceMode.Acceleration);
				}
			}
			else
			{
				// Mouse movement is clamped to ±1 before scaling, so beyond a small movement it
				// only picks the swing direction at full strength.
				Mousemove = adjustSpeed * Input.GetAxis("Mouse Y");

				// Holding the left mouse button, A or Left raises the left stilt fully and frees
				// HJ[0]'s spring so the mouse can swing it; releasing lowers it and restores the
				// spring.
				if (Input.GetKey(KeyCode.Mouse0) || Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.LeftArrow))
				{
					L_LiftTarget = 1;
					HJ[0].useSpring = false;
					L_StickVal = Mathf.Lerp(L_StickVal, Mathf.Clamp(Mousemove, -1, 1) * adjustSpeedGPL, Time.deltaTime * 5);

					if (PlayerPrefs.GetInt("Options_Inv") == 0)
					{
						Stilt_L.AddRelativeTorque(transform.right * -L_StickVal, ForceMode.Acceleration);
					}
					else
					{
						Stilt_L.AddRelativeTorque(transform.right * L_StickVal, ForceMode.Acceleration);
					}
				}
				else
				{
					L_LiftTarget = 0;
					HJ[0].useSpring = true;
				}

				if (Input.GetKey(KeyCode.Mouse1) || Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.RightArrow))
				{	
					R_LiftTarget = 1;
					HJ[1].useSpring = false;
					R_StickVal = Mathf.Lerp(R_StickVal, Mathf.Clamp(Mousemove, -1, 1) * adjustSpeedGPR, Time.deltaTime * 5);

					if (PlayerPrefs.GetInt("Options_Inv") == 0)
					{
						Stilt_R.AddRelativeTorque(transform.right * -R_StickVal, ForceMode.Acceleration);
					}
					else
					{
						Stilt_R.AddRelativeTorque(transform.right * R_StickVal, ForceMode.Acceleration);
					}
				}
				else
				{
					R_LiftTarget = 0;
					HJ[1].useSpring = true;
				}

				// W and S swing only grounded stilts; when both feet are down each gets 0.8 of its
				// strength.
				if (Stilt_L != null)
				{
					if (Input.GetKey(KeyCode.W) || Input.GetKey (KeyCode.UpArrow))
					{
						if (Stilt_L_Foot.GetComponent<CollisionStiltSound>().Colliding == true && Stilt_R_Foot.GetComponent<CollisionStiltSound>().Colliding == true)
						{
							Stilt_L.AddRelativeTorque(-transform.right * (adjustSpeedGPL * 0.8f), ForceMode.Acceleration);
							Stilt_R.AddRelativeTorque(-transform.right * (adjustSpeedGPR * 0.8f), ForceMode.Acceleration);
						}
						else
						{
							if (Stilt_L_Foot.GetComponent<CollisionStiltSound>().Colliding == true)
							{
								Stilt_L.AddRelativeTorque(-transform.right * adjustSpeedGPL, ForceMode.Acceleration);
							}
							if (Stilt_R_Foot.GetComponent<CollisionStiltSound>().Colliding == true)
							{
								Stilt_R.AddRelativeTorque(-transform.right * adjustSpeedGPR, ForceMode.Acceleration);
							}
						}
					}
					if (Input.GetKey(KeyCode.S) || Input.GetKey (KeyCode.DownArrow))
					{
						if (Stilt_L_Foot.GetComponent<CollisionStiltSound>().Colliding == true && Stilt_R_Foot.GetComponent<CollisionStiltSound>().Colliding == true)
						{
							Stilt_L.AddRelativeTorque(transform.right * (adjustSpeedGPL * 0.8f), ForceMode.Acceleration);
							Stilt_R.AddRelativeTorque(transform.right * (adjustSpeedGPR * 0.8f), ForceMode.Acceleration);
						}
						else
						{
							if (Stilt_L_Foot.GetComponent<CollisionStiltSound>().Colliding == true)
							{
								Stilt_L.AddRelativeTorque(transform.right * adjustSpeedGPL, ForceMode.Acceleration);
							}
							if (Stilt_R_Foot.GetComponent<CollisionStiltSound>().Colliding == true)
							{
								Stilt_R.AddRelativeTorque(transform.right * adjustSpeedGPR, ForceMode.Acceleration);
							}
						}
					}
				}
			}
		}
		else
		{
			// Strain is cleared whenever the game is not in the Playing state, silencing the
			// strain sound.
			LStrain = 0f;
			RStrain = 0f;
		}

		Audio_strain.volume = LStrain + RStrain;
		// Pitch rises with tilt and lift: both stilts at x 0.5 and both lifts at 1 give 0.4 + 0.4
		// + 0.1 + 0.1 = 1.0.
		Audio_strain.pitch = (Mathf.Abs(Stilt_L.transform.rotation.x) * 0.8f) + (Mathf.Abs(Stilt_R.transform.rotation.x) * 0.8f) + (L_Lift / 10) + (R_Lift / 10);

		// The foot meshes are hidden unless the debug option is on.
		if (PlayerPrefs.GetInt("Options_Debug", 0) == 1)
		{
			Stilt_L_Foot.GetComponent<MeshRenderer>().enabled = true;
			Stilt_R_Foot.GetComponent<MeshRenderer>().enabled = true;
		}
		else
		{
			Stilt_L_Foot.GetComponent<MeshRenderer>().enabled = false;
			Stilt_R_Foot.GetComponent<MeshRenderer>().enabled = false;
		}

	}

	/// <summary>
	/// Rumble runs only with a gamepad and vibration enabled; each motor gets its foot's timer plus
	/// the body's.
	/// </summary>
	void Update ()
	{
		if (Globals.IsGamepad == true && PlayerPrefs.GetInt("Options_Vibration", 1) == 1)
		{
			if (Globals.Pause == false)
			{
				if (Globals.CurrentState == State.Playing || Globals.CurrentState == State.Lost)
				{
					if (Stilt_L_Foot.GetComponent<CollisionStiltSound>().Colliding == true)
					{
						// On the first grounded frame the foot's speed, capped at 15, becomes the
						// timer, which then falls by 20 per second, so a speed-15 landing rumbles
						// for 0.75 s.
						if (vibtimerL == -1)
						{
							vibtimerL = Mathf.Clamp(Stilt_L.velocity.magnitude, 0, 15);
						}
						if (vibtimerL > 0)
						{
							vibtimerL -= (Time.deltaTime * 20);
						}
					}
					else
					{
						vibtimerL = -1;
					}

					if (Stilt_R_Foot.GetComponent<CollisionStiltSound>().Colliding == true)
					{
						if (vibtimerR == -1)
						{
							vibtimerR = Mathf.Clamp(Stilt_R.velocity.magnitude, 0, 15);
						}
						if (vibtimerR > 0)
						{
							vibtimerR -= (Time.deltaTime * 20);
						}
					}
					else
					{
						vibtimerR = -1;
					}
				}
				else
				{
					// Outside Playing and Lost the foot and body rumble stop; leaving FellaVib at
					// 0 rather than -1 means no new body sample is taken until contact ends.
					vibtimerL = 0;
					vibtimerR = 0;
					FellaVib = 0;
				}

				// Body impacts rumble like feet but use the uncapped body speed.
				if (Colliding == true)
				{
					if (FellaVib == -1)
					{
						FellaVib = RB.velocity.magnitude;
					}
					if (FellaVib > 0)
					{
						FellaVib -= (Time.deltaTime * 20);
					}
				}
				else
				{
					FellaVib = -1;
				}
			}
			else
			{
				vibtimerL = 0;
				vibtimerR = 0;
				FellaVib = 0;
			}

			Globals.device.Vibrate(vibtimerL + FellaVib, vibtimerR + FellaVib);
		}

		// The falling sound plays only after losing or winning and above 5 units per second,
		// easing toward speed/40, so 20 units per second aims at 0.5.
		if (Globals.CurrentState == State.Lost || Globals.CurrentState == State.Won)
		{
			if (RB.velocity.magnitude > 5f)
			{
				Audio_aaaaa.volume = Mathf.Lerp(Audio_aaaaa.volume, RB.velocity.magnitude / 40, Time.deltaTime * 3) * AudioMod;
			}
			else
			{
				Audio_aaaaa.volume = 0f;
			}
		}
		else
		{
			Audio_aaaaa.volume = 0f;
		}
	}

	/// <summary>
	/// Plays a random impact sound only on the first contact, while Colliding is false, at speed/10
	/// volume: 8 units per second gives 0.8.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
		if (col.transform.tag != "NoColl")
		{
			if (col.gameObject.layer != 17) // Layer ID is 17 khusus fella part
			{
				if (Colliding == false)
				{
					RandomOww = UnityEngine.Random.Range(0, Audio_Oww.Length);

					Audio_Oww[RandomOww].volume = (RB.velocity.magnitude / 10) * AudioMod;
					Audio_Oww[RandomOww].Play();

					ColPoint = col.GetContact(0).point;

					print(transform.name + " is colliding with " + col.gameObject.name);

					Colliding = true;
				}
			}
		}
	}

	void OnCollisionExit(Collision col)
	{
		// Any exit clears Colliding, including exits from contacts that were ignored on entry.
		Colliding = false;
	}

	void OnTriggerEnter(Collider col)
	{
		// The switch to Lost happens only from Playing, but StopCam is set in every state.
		if (col.tag == "Death" || col.tag == "Water")
		{
			if (Globals.CurrentState == State.Playing)
			{
				Globals.CurrentState = State.Lost;
			}

			CL.StopCam = true;
		}

		if (col.tag == "CamZone")
		{
			// The camera is only moved when the zone's target differs from its current position.
			if (CL.CamPivot.GetComponent<SmoothFollow>().CamPos != col.transform.GetChild(0).transform.localPosition)
			{
				print("camzone: " + col.transform.GetChild(0).transform.localPosition);
				CL.CamPivot.GetComponent<SmoothFollow>().NewCamPos(col.transform.GetChild(0).transform.localPosition);
			}
		}

		if (col.tag == "Water")
		{
			AudioMod = 0f;
		}
		
		if (col.tag == "AudioTrigger")
		{
			col.GetComponent<AudioTrigger>().PlayAudio();
		}

		// Unfreezes the body and throws it with a random upward impulse between 400 and 700 and a
		// sideways impulse within ±100.
		if (col.tag == "Car")
		{
			if (Globals.CurrentState == State.Playing)
			{
				Globals.CurrentState = State.Lost;
			}

			RB.constraints = RigidbodyConstraints.None;

			RB.AddForce(new Vector3(UnityEngine.Random.Range(100, -100), UnityEngine.Random.Range(400, 700), UnityEngine.Random.Range(100, -100)), ForceMode.Impulse);

			col.GetComponent<AudioSource>().Play();
		}
	}

	void OnTriggerStay(Collider col)
	{
		if (col.tag == "Car")
		{
			// While inside a Car trigger, a huge x torque spins the body further in the direction
			// it is already pitched.
			if (transform.rotation.x > 0)
			{
				RB.AddTorque(new Vector3(1000000f, 100f, 100f));
			}
			else
			{
				RB.AddTorque(new Vector3(-1000000f, 100f, 100f));
			}
		}
	}


	void OnGUI()
	{
		// The debug panel is drawn only while the debug option is 1, the same option that shows
		// the foot meshes.
		if (PlayerPrefs.GetInt("Options_Debug", 0) == 1)
		{
			GUI.Box(new Rect(5, 60, 200, 300), "");

			GUI.Label(new Rect(10, 60, 300, 20), "DEBUG INFO (Ctrl+H to toggle)");
			GUI.Label(new Rect(10, 80, 300, 20), "Current mode: " + Globals.CurrentMode);
			GUI.Label(new Rect(10, 100, 300, 20), "Current state: " + Globals.CurrentState);
			GUI.Label(new Rect(10, 120, 300, 20), "Distance: " + CL.distance);
			GUI.Label(new Rect(10, 140, 200, 20), "Fella Rotation: " + Mathf.Round(transform.rotation.x * 180));
			GUI.Label(new Rect(10, 160, 200, 20), "Fella Speed: " + Velocity);
			GUI.Label(new Rect(10, 180, 200, 20), "Time Scale: " + Time.timeScale);
			GUI.Label(new Rect(10, 220, 200, 20), "Stilt L Colliding: " + Stilt_L_Foot.GetComponent<CollisionStiltSound>().Colliding);
			GUI.Label(new Rect(10, 240, 200, 20), "Stilt R Colliding: " + Stilt_R_Foot.GetComponent<CollisionStiltSound>().Colliding);
			GUI.Label(new Rect(10, 260, 200, 20), "XP: " + CL.SaveCode.currentXP);
			GUI.Label(new Rect(10, 280, 200, 20), "Using Gamepad: " + Globals.IsGamepad);
			GUI.Label(new Rect(10, 300, 200, 20), "Mousemove: " + Mousemove);
		}
	}
}
