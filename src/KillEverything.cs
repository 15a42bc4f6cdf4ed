using UnityEngine;

public class KillEverything : MonoBehaviour //KILLS EVERYTHING THAT COLLIDES WITH IT
{
    void OnTriggerEnter(Collider col)
    {
        // Destroys only the entering Collider component. Its GameObject stays.
        Destroy(col);
    }
}
