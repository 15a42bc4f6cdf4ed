/*
 * Randomizes an object's orientation and nudges its position once on start, then each physics step
 * sets its angles to rate times elapsed time and slides it at a constant rate; OnlyOnPlaying
 * pauses only the angle clock outside State.Playing.
 */
using UnityEngine;

public class MoveCode : MonoBehaviour
{
    public Vector3 Rot;
    public Vector3 Move;
    public Vector3 LocalReposition;
    public bool RandomRotX;
    public bool RandomRotY;
    public bool RandomRotZ;
    float timer;
    public bool OnlyOnPlaying;

    void Start()
    {
        if(RandomRotX)
        {
            // The integer overload of Random.Range gives a whole degree from 0 to 359.
            transform.localEulerAngles = new Vector3(Random.Range(0,360),transform.localEulerAngles.y,transform.localEulerAngles.z);
        }

        if(RandomRotY)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,Random.Range(0,360),transform.localEulerAngles.z);
        }
        
        if(RandomRotZ)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,Random.Range(0,360));
        }

        if(LocalReposition != Vector3.zero)
        {
            // The offset is turned by the object's current rotation, random angles included, then
            // added once.
            transform.localPosition += transform.TransformDirection(LocalReposition);
        }
    }

    void FixedUpdate()
    {
        if(OnlyOnPlaying)
        {
            if(Globals.CurrentState == State.Playing)
            {
                timer += Time.deltaTime;
            }
        }
        else
        {
            timer += Time.deltaTime;
        }

        if(Rot != Vector3.zero)
        {
            // Angles are assigned, not added: Rot (30,0,0) after 2 seconds gives 60 degrees of x,
            // replacing any random angle set in Start.
            transform.localEulerAngles = (new Vector3(Rot.x * timer,Rot.y * timer,Rot.z * timer));
        }
        
        if(Move != Vector3.zero)
        {
            transform.localPosition = (new Vector3(transform.localPosition.x + (Move.x * Time.deltaTime),transform.localPosition.y + (Move.y * Time.deltaTime),transform.localPosition.z + (Move.z * Time.deltaTime)));
        }
    }

    public void Reset()
    {
        timer = 0;
        Rot = Vector3.zero;
        Move = Vector3.zero;
    }
}
