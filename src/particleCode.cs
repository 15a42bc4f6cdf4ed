/*
 * Turns particle emission on for a timed burst requested through ParticleBlast and keeps it at
 * zero otherwise.
 */
using UnityEngine;

public class ParticleCode : MonoBehaviour
{	
	float timer=0;
	public float emission;
	ParticleSystem.EmissionModule ParticleEmission;
		void Start()
	{
		ParticleEmission=GetComponent<ParticleSystem>().emission;
	}
	
	void FixedUpdate ()
	{
		// Emission runs while the timer is above 0.1, so a timeout of 0.5 emits for about 0.4 s.
		if (timer>0.1f)
		{
			ParticleEmission.rateOverTime=emission;
			timer-=Time.deltaTime;
		}
		else 
		{
			ParticleEmission.rateOverTime=0;
			timer=0;
		}
	}
	public void ParticleBlast (float timeout)
	{
		// Only the else branch sets timer to exactly zero, so a new blast is ignored while one is
		// running.
		if (timer==0)
		{
			print("blastin'");
			timer=timeout;
		}
	}
}
