/*
 * When the game is at the start line, attaches a StiltWater prefab under each of CL.Fella's
 * children 1 and 2, once. Reset clears the flag, so the next start line attaches another pair.
 */
using UnityEngine;

public class LvlWater : MonoBehaviour
{
    CurrentLevel CL;

    bool AddedWater = false;
    public GameObject[] StiltPart;

    // Start is called before the first frame update
    void Start()
    {
        CL = GameObject.Find("LevelStuff").GetComponent<CurrentLevel>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Globals.CurrentState == State.Startline)
        {
            if (AddedWater == false)
            {

                StiltPart[0] = Instantiate(Resources.Load("StiltWater", typeof(GameObject)), CL.Fella.transform.GetChild(1).transform) as GameObject;
                StiltPart[1] = Instantiate(Resources.Load("StiltWater", typeof(GameObject)), CL.Fella.transform.GetChild(2).transform) as GameObject;

                AddedWater = true;
            }
        }
    }

    public void Reset()
    {
        AddedWater = false;
    }
}
