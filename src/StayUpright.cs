using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StayUpright : MonoBehaviour {

	Rigidbody RB;
	
	void Start () {
		RB = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update () {

		// Uses the x component of the rotation quaternion, not an angle, as the pitch error, with
		// a gain of 200.
		RB.AddRelativeTorque (Vector3.right * -transform.rotation.x * 200);

	}
}
