/*
 * Lengthens the player's stilts once the game is at the start line or playing. It moves the joint
 * anchors of CL.Fella's children 1 and 2 down to -10.2 and raises their drag. It then parents an
 * ExtraStiltLength prefab to each. Reset clears the flag so the next such frame applies all of
 * this again.
 */
using UnityEngine;

public class LvlLongStilts : MonoBehaviour
{
    CurrentLevel CL;

    bool AddedLongStilts = false;
    public GameObject[] ExtraStiltLength;

    // Start is called before the first frame update
    void Start()
    {
        CL = GameObject.Find("LevelStuff").GetComponent<CurrentLevel>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Globals.CurrentState == State.Startline || Globals.CurrentState == State.Playing)
        {
            if (AddedLongStilts == false)
            {
                CL.Fella.transform.GetChild(1).transform.GetComponent<ConfigurableJoint>().anchor = new Vector3(0, -10.2f, 0);
                CL.Fella.transform.GetChild(2).transform.GetComponent<ConfigurableJoint>().anchor = new Vector3(0, -10.2f, 0);

                CL.Fella.transform.GetChild(1).GetComponent<Rigidbody>().drag = 1f;
                CL.Fella.transform.GetChild(1).GetComponent<Rigidbody>().angularDrag = 20f;

                CL.Fella.transform.GetChild(2).GetComponent<Rigidbody>().drag = 1f;
                CL.Fella.transform.GetChild(2).GetComponent<Rigidbody>().angularDrag = 20f;

                ExtraStiltLength[0] = Instantiate(Resources.Load("ExtraStiltLength", typeof(GameObject)), CL.Fella.transform.GetChild(1).transform) as GameObject;
                ExtraStiltLength[1] = Instantiate(Resources.Load("ExtraStiltLength", typeof(GameObject)), CL.Fella.transform.GetChild(2).transform) as GameObject;

                AddedLongStilts = true;
            }

            // Every frame, if "Stilt_Extra (1)" has a child, the first child of it and of
            // "Stilt_Extra (2)" are destroyed. This requires both objects to exist in the scene.
            if(GameObject.Find("Stilt_Extra (1)").transform.childCount > 0)
            {
                Destroy(GameObject.Find("Stilt_Extra (1)").transform.GetChild(0).gameObject);
                Destroy(GameObject.Find("Stilt_Extra (2)").transform.GetChild(0).gameObject);
            }
        }
    }

    public void Reset()
    {
        AddedLongStilts = false;
    }
}
