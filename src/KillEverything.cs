using UnityEngine;

public class KillEverything : MonoBehaviour //KILLS EVERYTHING THAT COLLIDES WITH IT
{
    void OnTriggerEnter(Collider col)
    {
        // Destroys the whole object that entered.
        Destroy(col.gameObject);
    }
}
