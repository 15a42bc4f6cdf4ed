using UnityEngine;

public class OctagonCode : MonoBehaviour
{
    Rigidbody RB;
    public float rot;
    // Start is called before the first frame update
    void Start()
    {
        RB = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by frame time keeps the spin torque near 1000 per second around local X at any
        // frame rate.
        RB.AddRelativeTorque(new Vector3(-1000 * Time.deltaTime, 0, 0));
    }
}
