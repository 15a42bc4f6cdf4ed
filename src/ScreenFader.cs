/*
 * Fades the screen through its Animator and ramps master volume to match: once the current
 * Animator state's normalized time is nonzero, FadeIn or FadeOut sets the fade parameter and lerps
 * MasterVol between -80 dB and the saved level. GoToScene loads scene Destination by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class ScreenFader : MonoBehaviour
{
    public bool FadeIn;
	public bool FadeOut;
	public int Destination;
    public AudioMixer mixerMaster;

	private float audioTimer;
	private float tempf;
	
	private void FixedUpdate()
	{
		if(FadeIn)
		{
			if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime != 0)
			{
				GetComponent<Animator>().SetInteger("fade",1);

				audioTimer += Time.deltaTime;
				// Lerp clamps its factor, so the ramp takes one second of accumulated time and
				// then holds at the saved level.
				mixerMaster.SetFloat("MasterVol",Mathf.Lerp(-80,Mathf.Log10(PlayerPrefs.GetInt("Options_Volume") * 0.1f) * 20,audioTimer));
			}
		}

		if(FadeOut)
		{
			if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime != 0)
			{
				GetComponent<Animator>().SetInteger("fade",2);

				audioTimer += Time.deltaTime;
				mixerMaster.SetFloat("MasterVol",Mathf.Lerp(Mathf.Log10(PlayerPrefs.GetInt("Options_Volume") * 0.1f) * 20,-80,audioTimer));
			}
		}
	}

    public void DestroyThis()
    {
        Destroy(gameObject);
    }

	public void GoToScene()
	{
		print("going to scene " + Destination);
		SceneManager.LoadScene(Destination);
	}
}
