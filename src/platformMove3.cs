/*
 * Shuttles a Rigidbody platform between its start and start plus therePos, pausing pauseTime at
 * each end.
 */
using UnityEngine;

public class PlatformMove3 : MonoBehaviour {

	public float divspeed;
	Vector3 platVec=new Vector3(0,0,1);
	Vector3 here,there;
	public Vector3 therePos;
	float dist,pauseTimer;
	public float pauseTime;
	bool dirfwd;
	void Start ()
	{
		here=transform.localPosition;
		there=transform.localPosition+therePos;
		print(transform.localPosition+there);
	}
	
	void FixedUpdate ()
	{
		if (pauseTimer<0.1f)
		{
			if (dirfwd)
			{
				// Speed is therePos/divspeed per second, e.g. therePos (0,0,10) and divspeed 5
				// give 2 units per second and a 5 s leg.
				GetComponent<Rigidbody>().MovePosition(transform.position + (therePos/divspeed) * Time.deltaTime);
			}
			else
			{
				GetComponent<Rigidbody>().MovePosition(transform.position - (therePos/divspeed) * Time.deltaTime);
			}
		}
		else
		{
			pauseTimer-=Time.deltaTime;
		}
		if (Vector3.Distance(transform.localPosition,there)<0.1f && dirfwd)
		{
			dirfwd=false;
			pauseTimer=pauseTime;
		}
		// dirfwd starts false, so being at the start point turns it forward and starts a pause.
		if (Vector3.Distance(transform.localPosition,here)<0.1f && !dirfwd)
		{
			dirfwd=true;
			pauseTimer=pauseTime;
		}
	}

	/// <summary>
	/// Snaps back to the start and pauses, leaving the direction as it was.
	/// </summary>
	public void Reset ()
	{
		pauseTimer=pauseTime;
		transform.localPosition=here;
	}
}
