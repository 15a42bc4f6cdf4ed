/*
 * Keeps a worn hat from colliding with its wearer until something knocks it off, then leaves it as
 * a free physics object. A trigger contact with an unlisted tag, or a HatFlip call from
 * GetDressed, runs LooseHat. LooseHat frees the rigidbody, restores body collision and detaches
 * the hat. Loose hats are destroyed once they fall far enough.
 */
using UnityEngine;

public class HatCode : MonoBehaviour
{
    public Collider[] ExtraColls;

    private void Awake()
    {
        // The parent is the clothing slot the hat was spawned under, and the grandparent holds the
        // body capsule.
        Physics.IgnoreCollision(GetComponent<MeshCollider>(), transform.parent.parent.GetComponent<CapsuleCollider>());
        foreach (Collider c in ExtraColls)
        {
            Physics.IgnoreCollision(c, transform.parent.parent.GetComponent<CapsuleCollider>());
            // Extra colliders also ignore the capsules on the grandparent's second child and on
            // the great-grandparent.
            Physics.IgnoreCollision(c, transform.parent.parent.GetChild(1).GetComponent<CapsuleCollider>());
            Physics.IgnoreCollision(c, transform.parent.parent.parent.GetComponent<CapsuleCollider>());
        }
    }

    void Update()
    {
        if(transform.position.y < -120)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Any trigger whose tag is not listed here knocks the hat off. NoColl is listed, so a
        // loose hat, which is retagged NoColl, cannot knock another hat loose.
        if(col.tag != "Death" && col.tag != "CamZone" && col.tag != "AudioTrigger" && col.tag != "Reset" && col.tag != "SomeTrigger" && col.tag != "Wind" && col.tag != "NoColl" && col.tag != "Player" && col.tag != "PlayerPart")
        {
            LooseHat();
        }
    }

    void LooseHat()
    {
        // A hat that has already fallen off has nothing left to come loose from.
        if (transform.parent == null) return;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<MeshCollider>().isTrigger = false;
        transform.tag = "NoColl";
        foreach (Collider c in ExtraColls)
        {
            c.transform.tag = "NoColl";
        }
        // Collision is restored before detaching because the lookup goes through transform.parent,
        // which is null afterwards.
        Physics.IgnoreCollision(GetComponent<MeshCollider>(), transform.parent.parent.GetComponent<CapsuleCollider>(), false);
        transform.parent = null;
    }

    public void HatFlip()
    {
        LooseHat();
        // Integer Random.Range excludes its max, so each sideways term is -0.9 or 0.1 and the
        // local forward push is 3 or 4.
        GetComponent<Rigidbody>().AddRelativeForce(new Vector3(Random.Range(-1, 1) + 0.1f, Random.Range(-1, 1) + 0.1f, Random.Range(3, 5)), ForceMode.Impulse);
        GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(Random.Range(-1, 1) + 0.1f, Random.Range(-1, 1) + 0.1f, Random.Range(-1, 1) + 0.1f), ForceMode.Impulse);
    }
}
