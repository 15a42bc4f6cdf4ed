/*
 * Shuttles a Rigidbody platform along z between its start and HowFar beyond it at speed units per
 * second, pausing pauseTime at each end.
 */
using UnityEngine;

public class PlatformMove2 : MonoBehaviour {

	public float speed;
	Vector3 platVec=new Vector3(0,0,1);
	Vector3 here,there;
	public float HowFar;
	float dist,pauseTimer;
	public float pauseTime;
	void Start ()
	{
		here=transform.localPosition;
		there=new Vector3(here.x,here.y,here.z+HowFar);
		Debug.Log(here+" "+ there);
	}
	
	void FixedUpdate ()
	{
		// The pause ends once pauseTimer drops below 0.1, so pauseTime 2 holds for about 1.9 s.
		if (pauseTimer<0.1f)
		{
			GetComponent<Rigidbody>().MovePosition(transform.position + (platVec*speed) * Time.deltaTime);
		}
		else
		{
			pauseTimer-=Time.deltaTime;
		}
		// Checking platVec.z keeps the flip from firing again while the platform is still past the
		// end.
		if (transform.localPosition.z>there.z && platVec.z==1)
		{
			platVec=new Vector3(0,0,-1);
			pauseTimer=pauseTime;
		}
		if (transform.localPosition.z<here.z && platVec.z==-1)
		{
			platVec=new Vector3(0,0,1);
			pauseTimer=pauseTime;
		}
	}
	/// <summary>
	/// Clears the pause so the platform moves again at once.
	/// </summary>
	public void Reset ()
	{
		pauseTimer=0;
	}
}
