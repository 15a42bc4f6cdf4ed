/*
 * Randomizes a crowd figure at start. It takes the Animation on children 1–4, gives each part's
 * first child Image a sprite from one shared index, tints clothing and skin, and can start a
 * random clip on every part.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CrowdCode : MonoBehaviour {

	public Sprite[] Torso;
	public Sprite[] Head;
	public Sprite[] Arms;
	public Sprite[] Hands;

	public Animation[] anim;
	public AnimationClip[] animclips;

	public Color[] SkinCols;
	public Color[] ClothesCols;
	private int SkinInt;
	private int ClothesInt;
	private int CrowdInt;

	public bool PlayAnims;

	// Use this for initialization
	void Start () {

		// Replaces whatever was assigned to anim in the Inspector.
		anim = new Animation[4];

		anim [0] = transform.GetChild (1).GetComponent<Animation> ();
		anim [1] = transform.GetChild (2).GetComponent<Animation> ();
		anim [2] = transform.GetChild (3).GetComponent<Animation> ();
		anim [3] = transform.GetChild (4).GetComponent<Animation> ();

		SkinInt = Random.Range (0, SkinCols.Length);
		ClothesInt = Random.Range (0, ClothesCols.Length); 
		// This index is drawn from Torso's length but also used for Arms, Head and Hands, so those
		// need as many entries.
		CrowdInt = Random.Range (0, Torso.Length); 

		// apply Sprites

		anim [0].transform.GetChild (0).GetComponent<Image> ().sprite = Torso [CrowdInt];
		anim [1].transform.GetChild (0).GetComponent<Image> ().sprite = Arms [CrowdInt];
		anim [2].transform.GetChild (0).GetComponent<Image> ().sprite = Head [CrowdInt];
		anim [3].transform.GetChild (0).GetComponent<Image> ().sprite = Hands [CrowdInt];

		// apply colours

		anim [0].transform.GetChild (0).GetComponent<Image> ().color = ClothesCols [ClothesInt];
		anim [1].transform.GetChild (0).GetComponent<Image> ().color = ClothesCols [ClothesInt];
		anim [2].transform.GetChild (0).GetComponent<Image> ().color = SkinCols [SkinInt];
		anim [3].transform.GetChild (0).GetComponent<Image> ().color = SkinCols [SkinInt];

		if (PlayAnims == true) {
			foreach (Animation a in anim) {
				// The integer Random.Range excludes 3, so each part independently picks one of
				// clips 0–2.
				a.Play (animclips [Random.Range (0, 3)].name, PlayMode.StopAll);
			}
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
