/*
 * Sets Collides when this object touches anything and clears it on any exit.
 */
using UnityEngine;

public class StiltCollider : MonoBehaviour
{
	public bool Collides;

	void Update ()
	{

	}

	void OnCollisionEnter(Collision col)
	{
		Collides = true;

		Debug.Log("collides on");
	}

	void OnCollisionExit(Collision col)
	{
		Collides = false;

		Debug.Log("collides off");
	}
}
