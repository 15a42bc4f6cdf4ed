/*
 * Shows one Slides object at a time for about five seconds each and wraps to the first after the
 * last.
 */
using UnityEngine;

public class CreditsCode : MonoBehaviour {

	public GameObject[] Slides;

	private int slidenum;

	public void Next () {
		// Pushing the timer past 5 makes the next Update advance at once.
		timer = 10;
	}

	/// <summary>
	/// Starting at 10 shows the first slide on the first frame.
	/// </summary>
	private float timer = 10;

	void Update () {
	
		if (timer > 5) {

			HideSlides ();

			Slides [slidenum].SetActive (true);

			timer = 0f;
			if (slidenum == Slides.Length - 1) {
				slidenum = 0;
			} else {
				slidenum++;
			}

		} else {
			timer += Time.deltaTime;
		}

	}
		
	void HideSlides () {

		foreach (GameObject G in Slides) {
			G.SetActive (false);
		}

	}

}
