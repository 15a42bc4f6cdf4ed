using UnityEngine;

public class IgnoreCollisions : MonoBehaviour //Mostly used for the camera. Ignores the collision with specific objects, so the player won't come too close to them.
{
    public Collider[] Colliders;
    public string IgnoreTag; //Or, be able to ignore every object with a specific tag


    private void Awake()
    {
        foreach(Collider c in Colliders)
        {
            // Needs a BoxCollider on this same object.
            Physics.IgnoreCollision(GetComponent<BoxCollider>(), c);
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        // Tagged objects are only ignored after their first contact, so that first collision still
        // happens.
        if (IgnoreTag != null)
        {
            if (col.gameObject.tag == IgnoreTag)
            {
                Physics.IgnoreCollision(GetComponent<BoxCollider>(), col.collider);
                print(gameObject.name + " ignores coll with " + col.gameObject.name);
            }
        }
    }
}
