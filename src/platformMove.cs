/*
 * Pushes a Rigidbody platform along negative world z, each hit from an object named "Stilt-L" or
 * "Stilt-R" adding 0.5 units per second and briefly showing SideArrows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformMove : MonoBehaviour {

	public float speed=0.5f;
	Vector3 platSpeed=new Vector3(0,0,-1);
	float dist;
	float forVal;
	GameObject SideArrows;
	void Start ()
	{
		SideArrows=GameObject.Find("SideArrows");
		forVal=0;
		// Find only returns active objects, so SideArrows must be active when this runs.
		SideArrows.SetActive(false);
	}
	
	void FixedUpdate ()
	{
		gameObject.GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + (platSpeed*forVal) * Time.deltaTime);
	}
	/// <summary>
	/// Stops the platform; later stilt hits build speed up again from zero.
	/// </summary>
	public void Reset ()
	{
		forVal=0;
	}
	private void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name.Equals("Stilt-L") || col.gameObject.name.Equals("Stilt-R"))
		{
			forVal+=0.5f;
			StartCoroutine(DoTheDance(2));
		}
	}
 
	IEnumerator DoTheDance(float waitTime)
	{
		// Shows the arrows for one second, then hides them.
		SideArrows.SetActive(true);
        yield return new WaitForSeconds(1);
        SideArrows.SetActive(false);
    }
}
