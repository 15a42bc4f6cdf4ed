/*
 * Acts as a finish line: when an object tagged Player or PlayerPart first enters its trigger, it
 * hides child 0, shows two cloth children and disables its box collider. If the game is in the
 * Playing state it also plays two sounds, sets a short particle burst, switches the state to Won
 * and calls CL.Win(). ResetFinishLine restores the start look and rebinds the cloths' colliders,
 * and it relies on Start having set CL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Finish : MonoBehaviour
{
     CurrentLevel CL;
     /// <summary>
     /// Both cloths are given this one array; slot 2 is read from CL.Fella on each reset.
     /// </summary>
     CapsuleCollider[] CapCols = new CapsuleCollider[3];
     public bool Finished;
     ParticleSystem.EmissionModule[] WinEmission = new ParticleSystem.EmissionModule[2];

    // Start is called before the first frame update
    void Start()
    {
        CL = GameObject.Find("LevelStuff").GetComponent<CurrentLevel>();
        // EmissionModule is a struct that writes through to its particle system, so storing it
        // here lets later rate changes reach the live emitters.
        WinEmission[0] = transform.GetChild(5).GetComponent<ParticleSystem>().emission;
        WinEmission[1] = transform.GetChild(6).GetComponent<ParticleSystem>().emission;
    }
    IEnumerator ExecuteAfterTime(float time)
    {
        // The burst set in OnTriggerEnter lasts this long, one second there, before emission is
        // cut to zero.
        yield return new WaitForSeconds(time);

        // Code to execute after the delay
        WinEmission[0].rateOverTime = new ParticleSystem.MinMaxCurve(0f);
        WinEmission[1].rateOverTime = new ParticleSystem.MinMaxCurve(0f);
    }
    public void ResetFinishLine ()
    {
        print("Finish reset.");
        CapCols[0] = transform.GetChild(3).GetComponent<CapsuleCollider>();
        CapCols[1] = transform.GetChild(4).GetComponent<CapsuleCollider>();
        CapCols[2] = CL.Fella.transform.GetChild(0).GetComponent<CapsuleCollider>();

        // Drops the cloth's pending motion so moving the finish line does not fling it.
        transform.GetChild(1).GetComponent<Cloth>().ClearTransformMotion();
        transform.GetChild(1).GetComponent<Cloth>().capsuleColliders = CapCols;
        transform.GetChild(1).gameObject.SetActive(false);

        transform.GetChild(2).GetComponent<Cloth>().ClearTransformMotion();
        transform.GetChild(2).GetComponent<Cloth>().capsuleColliders = CapCols;
        transform.GetChild(2).gameObject.SetActive(false);

        transform.GetChild(0).gameObject.SetActive(true);

        GetComponent<BoxCollider>().enabled = true;
        Finished = false;
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" || col.tag == "PlayerPart")
        {
            // Finished is only set inside the Playing branch, but the box collider disabled below
            // already blocks further hits until reset.
            if (Finished == false)
            {
                     transform.GetChild(0).gameObject.SetActive(false);
                     transform.GetChild(1).gameObject.SetActive(true);
                     transform.GetChild(2).gameObject.SetActive(true);
                     GetComponent<BoxCollider>().enabled = false;
                     if (Globals.CurrentState == State.Playing)
                     {
                         GetComponent<AudioSource>().Play();
                         Globals.CurrentState = State.Won;
                         WinEmission[0].rateOverTime = new ParticleSystem.MinMaxCurve(10000f);
                         WinEmission[1].rateOverTime  = new ParticleSystem.MinMaxCurve(10000f);
                         transform.GetChild(7).GetComponent<AudioSource>().Play();
                         StartCoroutine(ExecuteAfterTime(1f));
                         Finished = true;
                         CL.Win();
                     }
                }
        }
    }
}
