/*
 * Turns the object from mouse movement when no gamepad is in use, keeping yaw and pitch in fields
 * seeded from the starting rotation and clamping pitch to plus or minus clampAngle.
 */
using UnityEngine;
using InControl;

public class MouseLook : MonoBehaviour
{
 
	public float mouseSensitivity = 100f;
	public float clampAngle = 80f;
	
	private float rotY;
	private float rotX;

	void Start ()
	{
		Vector3 rot = transform.localRotation.eulerAngles;
   		rotY = rot.y;
   		// Euler x reads 0..360, so a view pitched up (say 350) is taken as -10 before clamping.
   		rotX = rot.x > 180 ? rot.x - 360 : rot.x;
	}
 
	void Update ()
	{
		if (!Globals.IsGamepad)
		{
			float mouseX = Input.GetAxis ("Mouse X");
			// Mouse Y is negated so moving the mouse up lowers rotX, which pitches the view up.
			float mouseY = -Input.GetAxis ("Mouse Y");
			
			rotY = rotY + mouseX * mouseSensitivity;
			rotX = rotX + mouseY * mouseSensitivity;
			
			rotX = Mathf.Clamp (rotX, -clampAngle, clampAngle);
			
			Quaternion localRotation = Quaternion.Euler (rotX, rotY, 0.0f);
			transform.rotation = localRotation;
		}
	}
}
