/*
 * Turns the camera toward the object tagged LookAt, easing with Slerp each physics step, and holds
 * still while CurrentLevel.StopCam is true. The target is only looked up once a player exists.
 */
using UnityEngine;

public class CustomLookAt : MonoBehaviour {

    private CurrentLevel CL;

    private Transform target;

    void Awake()
    {
        CL = GameObject.Find("LevelStuff").GetComponent<CurrentLevel>();
    }

    void FixedUpdate()
    {
        if (target != null)
        {
            if (!CL.StopCam)
            {
                Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 4);
            }
        }
        else
        {
            if (CL.Fella != null)
                target = GameObject.FindWithTag("LookAt").transform;
        }
    }
}
