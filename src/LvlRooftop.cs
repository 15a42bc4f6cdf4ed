/*
 * Ends the level by moving the camera pivot, launching the player's body upward and backward with
 * a spinning impulse, and spawning a fade from black.
 */
using UnityEngine;

public class LvlRooftop : MonoBehaviour
{
    CurrentLevel CL;

    GameObject FadeIn;

    // Start is called before the first frame update
    void Start()
    {
        CL = GameObject.Find("LevelStuff").GetComponent<CurrentLevel>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void EndLevel()
    {
        // The FadeIn reference makes every call after the first do nothing.
        if (FadeIn == null)
        {
            CL.CamPivot.transform.position = new Vector3(8, -20, -25);
            CL.SC.RB.AddForce(new Vector3(0, 700, -3000), ForceMode.Impulse);
            CL.SC.RB.AddTorque(new Vector3(-7000, 0, 0), ForceMode.Impulse);

            FadeIn = Instantiate(Resources.Load("FadeFromBlack", typeof(GameObject))) as GameObject;
            FadeIn.SetActive(true);
        }
    }
}
