/*
 * Records the object's start pose and, on Reset, freezes its Rigidbody, restores position and
 * rotation as flagged and fires UE1; Unfreeze later hands the body back to physics.
 */
using UnityEngine;
using UnityEngine.Events;

public class ResetCode : MonoBehaviour {
	Vector3 Opos;
	Quaternion Oquat;
	public bool ResetPos,ResetRot,Kinematic;
	public UnityEvent UE1;
	// Use this for initialization
	void Start ()
	{
		Opos=transform.position;
		Oquat=transform.rotation;
	}
	public void Reset () {
		if (GetComponent<Rigidbody>()!=null)
		{
			GetComponent<Rigidbody>().isKinematic=true;
		}
		if(ResetPos)
		{
			transform.position=Opos;
		}
		if (ResetRot)
		{
			transform.rotation=Oquat;
		}
		UE1.Invoke();
	}
	public void Unfreeze ()
	{
		// Setting Kinematic keeps the body frozen after Unfreeze.
		if (GetComponent<Rigidbody>()!=null && !Kinematic)
		{
			GetComponent<Rigidbody>().isKinematic=false;
		}
	}
}
