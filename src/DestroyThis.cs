using UnityEngine;

public class DestroyThis : MonoBehaviour {

    private float timer;

    public float EndTime, PosX;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// An EndTime of 0 disables the timed destroy.
		if (EndTime!= 0)
        {
            timer += Time.deltaTime;
            if (timer > EndTime)
                Destroy(gameObject);
        }
		
		// A PosX of 0 disables the position check.
		if (PosX != 0 && transform.position.x > PosX)
			Destroy (gameObject);
	}
}
