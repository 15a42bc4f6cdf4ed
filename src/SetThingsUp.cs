/*
 * Runs UE1 at start when OnStartUp is set and on any trigger entry when OnTrigger is set; UE2 runs
 * only through RunUE2.
 */
using UnityEngine;
using UnityEngine.Events;
using InControl;

public class SetThingsUp : MonoBehaviour {

	public UnityEvent UE1, UE2;

	public bool OnStartUp, OnTrigger;
	
	void Start () {
		if (OnStartUp) {
			RunUE1();
		}
	}

	public void RunUE1()
	{
		UE1.Invoke();
	}

	public void RunUE2()
	{
		UE2.Invoke();
	}

	void OnTriggerEnter() 
	{
		if (OnTrigger) {
			UE1.Invoke();
		}
	}
}
