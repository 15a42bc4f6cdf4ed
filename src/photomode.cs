/*
 * Free-fly photo camera: each frame it reads mouse, keyboard and the active InControl device to
 * move and turn the rig, roll and zoom the camera, adjust depth of field, and hide or show the
 * HUD. A snap hides the HUD, waits several frames, plays a sound and triggers a Steam screenshot,
 * then restores the HUD. Yaw turns this object, pitch turns its first child, and roll and field of
 * view act on that child's first child.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

using Steamworks;

public class PhotoMode : MonoBehaviour {

	CurrentLevel CL;
	GameObject vertTilt, TheCam, Canvas;
	float MoveSpeed=0.2f,LookSpeed=2.5f,TiltSpeed=0.3f,ZoomSpeed=0.3f;
	bool HUDenabled=true;
	AudioSource SnapSound;
	/// <summary>
	/// 0 when idle; Snap sets it to 1 and Update walks it up to 20.
	/// </summary>
	int SnapState=0;
	PostProcessingProfile PPP;
	/// <summary>
	/// Copy of the profile's depth-of-field settings; edits take effect only when written back to
	/// the profile.
	/// </summary>
	DepthOfFieldModel.Settings DOF;
	float DOFDist=0.15f,DOFAp = 0.002f;
	void Start () {
		CL=GameObject.Find("LevelStuff").GetComponent<CurrentLevel>();
		vertTilt=transform.GetChild(0).gameObject;
		TheCam=transform.GetChild(0).GetChild(0).gameObject;
		Canvas=transform.GetChild(1).gameObject;
		SnapSound=GetComponent<AudioSource>();
		PPP=TheCam.GetComponent<PostProcessingBehaviour>().profile;
		DOF=PPP.depthOfField.settings;
		// These start values reach the profile only when the first Update copies DOF back.
		DOF.focusDistance=10;
		DOF.aperture=0.35f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Globals.device= InControl.InputManager.ActiveDevice;
		// Counting starts after Snap, so a Snap in frame N gives the shot in frame N+9, with the
		// HUD already hidden, and the HUD returns in frame N+19.
		if (SnapState > 0 && SnapState < 20)
		{
			SnapState++;
		}
		if (SnapState==10)
		{
			SnapPhoto();
		}
		if (SnapState==20)
		{
			// Restores whichever HUD choice is in effect rather than forcing it on.
			Canvas.SetActive(HUDenabled);
			SnapState=0;
		}
		if(Input.GetMouseButtonDown(0) || Globals.device.Action1.WasPressed)
		{
			Snap();
		}
		if (Input.GetKeyDown(KeyCode.Escape) || Globals.device.CommandWasPressed || Globals.device.Action2.WasPressed)
		{
			CL.PhotoMode(0);
		}
		if (Input.GetKey(KeyCode.Q) || Globals.device.LeftBumper)
		{
			// Roll, zoom and depth-of-field changes are fixed steps per frame, not scaled by frame
			// time.
			TheCam.transform.localEulerAngles=new Vector3(TheCam.transform.localEulerAngles.x,TheCam.transform.localEulerAngles.y,TheCam.transform.localEulerAngles.z+TiltSpeed);
		}
		if (Input.GetKey(KeyCode.E) || Globals.device.RightBumper)
		{
			TheCam.transform.localEulerAngles=new Vector3(TheCam.transform.localEulerAngles.x,TheCam.transform.localEulerAngles.y,TheCam.transform.localEulerAngles.z-TiltSpeed);
		}
		if (Input.GetKey(KeyCode.T)|| Globals.device.Action4)
		{
			TheCam.GetComponent<Camera>().fieldOfView=TheCam.GetComponent<Camera>().fieldOfView-ZoomSpeed;
		}
		if(Input.GetKey(KeyCode.Y) || Globals.device.Action3)
		{
			TheCam.GetComponent<Camera>().fieldOfView=TheCam.GetComponent<Camera>().fieldOfView+ZoomSpeed;
		}
		if(Input.GetKey(KeyCode.F)|| Globals.device.DPadUp)
		{
			// Focus distance stays within 0 to 75 and aperture within 0.02 to 0.5.
			DOF.focusDistance=Mathf.Clamp(DOF.focusDistance+DOFDist,0,75);
		}
		if(Input.GetKey(KeyCode.V)|| Globals.device.DPadDown)
		{
			DOF.focusDistance=Mathf.Clamp(DOF.focusDistance-DOFDist,0,75);
		}
		if(Input.GetKey(KeyCode.G)|| Globals.device.DPadRight)
		{
			DOF.aperture=Mathf.Clamp(DOF.aperture-DOFAp,0.02f,0.5f);
		}
		if(Input.GetKey(KeyCode.B) || Globals.device.DPadLeft)
		{
			DOF.aperture=Mathf.Clamp(DOF.aperture+DOFAp,0.02f,0.5f);
		}
		// Writes the edited struct back every frame so the post-processing profile sees the
		// changes.
		PPP.depthOfField.settings=DOF;
		if (Input.GetKeyDown(KeyCode.R)|| Globals.device.LeftStickButton.WasPressed)
		{
			// This reset runs after the write-back above, so the new focus and aperture reach the
			// profile on the next frame.
			TheCam.transform.localEulerAngles=Vector3.zero;
			TheCam.GetComponent<Camera>().fieldOfView=60;
			vertTilt.transform.localEulerAngles=Vector3.zero;
			DOF.focusDistance=10;
			DOF.aperture=0.25f;
		}
		if (Input.GetKeyDown(KeyCode.H)|| Globals.device.RightStickButton.WasPressed)
		{
			HUDenabled=!HUDenabled;
			Canvas.SetActive(HUDenabled);
		}
		if (Input.GetKey(KeyCode.W))
		{
			transform.Translate(Vector3.forward*MoveSpeed);
		}
		if (Input.GetKey(KeyCode.S))
		{
			transform.Translate(Vector3.back*MoveSpeed);
		}
		if (Input.GetKey(KeyCode.A))
		{
			transform.Translate(Vector3.right*-MoveSpeed);
		}
		if (Input.GetKey(KeyCode.D))
		{
			transform.Translate(Vector3.right*MoveSpeed);
		}
		if (Input.GetKey(KeyCode.LeftShift))
		{
			transform.Translate(Vector3.up*(MoveSpeed/2));
		}
		if (Input.GetKey(KeyCode.LeftAlt))
		{
			transform.Translate(Vector3.up*-(MoveSpeed/2));
		}		
		// Stick and trigger movement adds to any keys held, and all translation is along this
		// object's local axes.
		transform.Translate(Vector3.forward*Globals.device.LeftStickY*MoveSpeed);
		transform.Translate(Vector3.right*Globals.device.LeftStickX*MoveSpeed);
		transform.Translate(Vector3.up*Globals.device.RightTrigger*(MoveSpeed/2));
		transform.Translate(Vector3.up*Globals.device.LeftTrigger*-(MoveSpeed/2));
		
		transform.Rotate(Vector3.up*Globals.device.RightStickX*LookSpeed);
		// Pitch goes on the child, which keeps yaw on the parent about the rig's up axis.
		vertTilt.transform.Rotate(Vector3.right*Globals.device.RightStickY*-LookSpeed);
		
	}
	void Snap ()
	{
		Canvas.SetActive(false);
		SnapState=1;
	}
	void SnapPhoto() 
	{
		SnapSound.Play();
		// Asks the Steam client to capture the current screen.
		SteamScreenshots.TriggerScreenshot();
    }
}
