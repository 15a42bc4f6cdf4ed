/*
 * Moves a camera rig toward CL.Fella and blends its child camera's position, rotation and field of
 * view according to Globals.CurrentState. During Intro the rig spins. On Startline or Playing it
 * eases over about five seconds into the play view and then tracks the target, and on Won it
 * widens the view and spins again. CamPos is rebuilt from CamPosX, CamPosY and CamPosZ each
 * physics step, so other scripts move the camera through NewCamPos and ResetCam rather than by
 * writing CamPos.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;

public class SmoothFollow : MonoBehaviour
{

	CurrentLevel CL;

	float rotTimer;
	public float speed;
	private float distanceToTarget;

	public Vector3 CamIntroRot, CamPos; //for camerastyle intro spinning!
	Vector3 CamPosDefault;
	float CamPosX, CamPosY, CamPosZ;

	float FOVother;
	float FOVplay = 50;

	void Start()
    {
        // The rig's parent must carry CurrentLevel, whose Fella is the follow target.
        CL = transform.parent.GetComponent<CurrentLevel>();
		CamPosDefault = CamPos;
		CamPosX = CamPos.x;
		CamPosY = CamPos.y;
		CamPosZ = CamPos.z;
        // Outside build index 1 the rig starts yawed 45 degrees with the child camera turned to
        // -135, and the intro spin below applies only there.
        if (SceneManager.GetActiveScene().buildIndex != 1) {
            transform.eulerAngles = new Vector3(0, 45, 0);
            transform.GetChild(0).localPosition = new Vector3(transform.GetChild(0).localPosition.x, transform.GetChild(0).localPosition.y, transform.GetChild(0).localPosition.x);
            transform.GetChild(0).localEulerAngles = new Vector3(transform.GetChild(0).localEulerAngles.x, -135, 0);
        }
		// The camera's starting field of view is the value the play blend moves away from.
		FOVother = transform.GetChild(0).GetComponent<Camera>().fieldOfView;
	}

	public void NewCamPos(Vector3 vec)
	{
		CamPosX = vec.x;
		CamPosY = vec.y;
		CamPosZ = vec.z;
		// Resetting newcamtimer restarts the slow blend toward the new offset.
		newcamtimer = 0;
	}

	public void ResetCam()
	{
		print("resetting cam");
		CamPosX = CamPosDefault.x;
		CamPosY = CamPosDefault.y;
		CamPosZ = CamPosDefault.z;
		newcamtimer = 0;
	}

	float IntroTimer, newcamtimer;

	void FixedUpdate()
	{
		CamPos = new Vector3(CamPosX, CamPosY, CamPosZ);

		// Holding LeftControl with these keys nudges the offset at 2 units per second; LeftControl
		// with U restores the default.
		if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.Comma)) {
			CamPosZ -= 2 *Time.deltaTime;	
		}
		if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.Minus)) {
			CamPosZ += 2 *Time.deltaTime;	
		}
		if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.L)) {
			CamPosX -= 2 *Time.deltaTime;	
		}
		if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.Period)) {
			CamPosX += 2 *Time.deltaTime;	
		}
		if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.J)) {
			CamPosY += 2 *Time.deltaTime;	
		}
		if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.M)) {
			CamPosY -= 2 *Time.deltaTime;	
		}

		if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.U)) {
			CamPosX = CamPosDefault.x;
			CamPosY = CamPosDefault.y;
			CamPosZ = CamPosDefault.z;
		}

		if (Globals.CurrentState == State.Intro) {
			IntroTimer = 0;
			
            if (SceneManager.GetActiveScene().buildIndex != 1) {
				// Yaw grows linearly: with CamIntroRot.y at 10, it reaches 75 degrees after 3
				// seconds.
				transform.eulerAngles = new Vector3(0, 45 + (CamIntroRot.y * rotTimer), 0);
				rotTimer += Time.deltaTime;
			}

		} else if (Globals.CurrentState == State.Startline || Globals.CurrentState == State.Playing) {
			rotTimer = 0;
			// IntroTimer gains deltaTime/5, taking about five seconds to reach 1. Each Lerp starts
			// from the current value with a growing t, so rotation and position converge faster
			// than linearly, while field of view moves linearly from FOVother to 50.
			if (IntroTimer<1) {
				IntroTimer += Time.deltaTime/5f;

				// The default offset is used during this blend, so a NewCamPos offset applies only
				// once IntroTimer reaches 1.
				CamPos = CamPosDefault;
				transform.localRotation = Quaternion.Lerp(transform.localRotation, new Quaternion(0, 0, 0, 1), IntroTimer);

				transform.GetChild(0).localPosition = Vector3.Lerp(transform.GetChild(0).localPosition, CamPos, IntroTimer);
				transform.GetChild(0).GetComponent<Camera>().fieldOfView = Mathf.Lerp(FOVother, FOVplay, IntroTimer);
			} else {
				IntroTimer = 1;
				transform.eulerAngles = new Vector3(0, 0, 0);

				if(CamPos != transform.GetChild(0).localPosition){
					// newcamtimer reaches 1 in about four seconds, after which the offset snaps
					// onto CamPos.
					if (newcamtimer<1) {
						newcamtimer += Time.deltaTime/4f;	
					} else {
						newcamtimer = 1;
					}
					transform.GetChild(0).localPosition = Vector3.Lerp(transform.GetChild(0).localPosition, CamPos, newcamtimer);
					transform.GetChild(0).GetComponent<Camera>().fieldOfView = FOVplay;

				}
			}
			if (CL.Fella != null) {
                // t is deltaTime*speed plus distance/300, so a farther target is closed faster.
                // With deltaTime 0.02, speed 5 and distance 30, t is 0.2 and the rig covers a
                // fifth of the gap. At a distance of 300 or more, Lerp clamps t to 1 and the rig
                // jumps onto the target.
                distanceToTarget = Vector3.Distance(transform.position, CL.Fella.transform.position)/300;
				transform.position = new Vector3(Mathf.Lerp(transform.position.x, CL.Fella.transform.position.x, Time.deltaTime * speed + distanceToTarget), Mathf.Lerp(transform.position.y, CL.Fella.transform.position.y, Time.deltaTime * speed + distanceToTarget), Mathf.Lerp(transform.position.z, CL.Fella.transform.position.z, Time.deltaTime * speed + distanceToTarget));
			}
		} else if (Globals.CurrentState == State.Won) {
			// IntroTimer runs back down at deltaTime/10, widening the view from 50 toward 80 over
			// up to ten seconds. The yaw spins from 0, since rotTimer was zeroed during play.
			FOVother = 80;
			if (IntroTimer>0) {
				IntroTimer -= Time.deltaTime/10f;
				transform.GetChild(0).GetComponent<Camera>().fieldOfView = Mathf.Lerp(FOVother, FOVplay, IntroTimer);
			}
			transform.eulerAngles = new Vector3(0, 0 + (CamIntroRot.y * rotTimer), 0);
			rotTimer += Time.deltaTime;
		}
	}
}
