/*
 * Moves this transform directly along local z between its start and HowFar beyond it at speed
 * units per second, pausing pauseTime at each end.
 */
using UnityEngine;

public class PlatformMoveTransform : MonoBehaviour {

	public float speed;
	float speedVar;
	float here,there;
	public float HowFar;
	float dist,pauseTimer;
	public float pauseTime;
	void Start ()
	{
		here=transform.localPosition.z;
		there=here+HowFar;
		speedVar=speed;
		
		Debug.Log("here: "+here+", there: "+there);
	}
	
	void FixedUpdate ()
	{
		if (transform.localPosition.z>there)
		{
			
			// On overshoot the platform is put 0.1 back inside the bound, so this check does not
			// fire again next step; then it reverses and pauses.
			transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,there-0.1f);
			speedVar=-speed;
			pauseTimer=pauseTime;
		}
		if (transform.localPosition.z<here)
		{
			transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,here+0.1f);
			speedVar=speed;
			pauseTimer=pauseTime;
		}
		// Bounds are checked before the move, so one step can pass a bound by up to speed times
		// the step time before the next check corrects it.
		if (pauseTimer<0.1f)
		{
			transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z+speedVar*Time.deltaTime);
		}
		else
		{
			pauseTimer-=Time.deltaTime;
		}
	}
}
