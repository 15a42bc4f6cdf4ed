/*
 * Turns a character model and eases a preview camera toward targets that other code sets. Setting
 * FellaCamTimer to 0 restarts the glide. Q/E or the right stick turn the model by hand once the
 * glide is under way, and after three seconds without a glide or manual turn it spins slowly.
 */
using UnityEngine;
using InControl;

public class FellaCamCode : MonoBehaviour
{
	public GameObject Fella;
	public GameObject FellaCam;
    public Vector3 FellaCamTarget;
    public float FellaCamTimer;

    private float FellaRot;
    public float FellaRotTarget;
    private float FellaRotTimer;
    
	
	// Use this for initialization
	void Start()
	{
		Fella.SetActive(true);

        FellaCamTarget = FellaCam.transform.position;
	}
	
	void FixedUpdate()
	{
        Fella.transform.eulerAngles = new Vector3(0, FellaRot, 0);

        // Since the timer rises by half of deltaTime each step, the glide takes about two seconds,
        // and Lerp's growing t makes it speed up toward the end.
        if(FellaCamTimer < 1)
        {
            FellaCamTimer += Time.deltaTime / 2; // second bit increase or decreases wait time!

            FellaCam.transform.position = Vector3.Lerp(FellaCam.transform.position, FellaCamTarget, FellaCamTimer);

            FellaRot = Mathf.Lerp(FellaRot, FellaRotTarget, FellaCamTimer);
            FellaRotTimer = 0;
        }

        // Manual turning sets the timer to 1, which ends the glide so it cannot pull the rotation
        // back.
        if(FellaCamTimer > 0.3f)
        {
		    if(Input.GetKey(KeyCode.Q) || Globals.device.RightStickLeft.IsPressed)
		    {
                FellaCamTimer = 1;
			    FellaRot += 140 * Time.deltaTime;
                FellaRotTimer = 0;
		    }
		
		    if(Input.GetKey(KeyCode.E) || Globals.device.RightStickRight.IsPressed)
		    {
                FellaCamTimer = 1;
			    FellaRot -= (140 *Time.deltaTime);
                FellaRotTimer = 0;
            }
		}


        if (FellaRotTimer > 3)
        {
            FellaRot += 20 * Time.deltaTime;
        }
        else
        {
            FellaRotTimer += Time.deltaTime;
        }
	}
}
