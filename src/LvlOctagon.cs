/*
 * Shows Pole at the start line and PoleExtra while playing, tracking which one is shown so the
 * swap happens once per change. The hinge motor on rotate runs fast after SpeedUp and slow after
 * SpeedReset.
 */
using UnityEngine;

public class LvlOctagon : MonoBehaviour
{
    public GameObject Pole;
    public GameObject PoleExtra;
     int pole = 1;

    public GameObject rotate;
    private JointMotor rotateJM;

    void Start()
    {
        // JointMotor is a struct, so this is a copy; edits only take effect when it is assigned
        // back to the hinge.
        rotateJM = rotate.GetComponent<HingeJoint>().motor;
    }

    void Update()
    {
        if (Globals.CurrentState == State.Startline && pole != 1)
        {
            Pole.SetActive(true);
            PoleExtra.SetActive(false);
            pole = 1;
        }
        if (Globals.CurrentState == State.Playing && pole != 2)
        {
            Pole.SetActive(false);
            PoleExtra.SetActive(true);
            pole = 2;
        }
    }

    public void SpeedUp()
    {
        rotateJM.targetVelocity = 20;
        rotateJM.force = 1000000;
        rotate.GetComponent<HingeJoint>().motor = rotateJM;

        GetComponent<AudioSource>().Play();
    }

    public void SpeedReset()
    {
        rotateJM.targetVelocity = 5;
        rotateJM.force = 500000;
        rotate.GetComponent<HingeJoint>().motor = rotateJM;
    }
}
