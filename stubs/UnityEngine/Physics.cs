// Stand-in for Unity's physics components with no simulation: Rigidbody keeps its fields and the
// forces it is given change its velocity and angular velocity by ForceMode; colliders, joints and
// Cloth keep their settings; Physics remembers ignored pairs. Contacts come from the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public RigidbodyConstraints constraints;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>
        /// Moves the transform at once, where Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }

        /// <summary>The velocity change a force gives by its mode; kinematic bodies take none (AddForce, AddTorque), as in Unity.</summary>
        static Vector3 Change(Vector3 f, ForceMode mode, float mass)
        {
            switch (mode)
            {
                case ForceMode.Force: return f * (Time.deltaTime / mass);
                case ForceMode.Acceleration: return f * Time.deltaTime;
                case ForceMode.Impulse: return f / mass;
                default: return f;
            }
        }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!isKinematic)
            {
                velocity += Change(force, mode, mass);
            }
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }

        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }

        /// <summary>
        /// Torque is divided by mass here, where Unity divides it by the body's inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (!isKinematic)
            {
                angularVelocity += Change(torque, mode, mass);
            }
        }

        public void AddRelativeTorque(Vector3 torque) { AddRelativeTorque(torque, ForceMode.Force); }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        readonly Collider m_Collider;
        readonly ContactPoint m_Contact;

        /// <summary>Host: a contact with other at point.</summary>
        public Collision(Collider other, Vector3 contactPoint)
        {
            m_Collider = other;
            m_Contact = new ContactPoint { point = contactPoint };
        }

        public Collider collider { get { return m_Collider; } }
        public GameObject gameObject { get { return m_Collider.gameObject; } }
        public Transform transform { get { return m_Collider.transform; } }
        public Rigidbody rigidbody { get { return m_Collider.attachedRigidbody; } }
        /// <summary>
        /// The index is ignored and the one stored contact is returned, where Unity throws for an
        /// index past its contact count.
        /// </summary>
        public ContactPoint GetContact(int index) { return m_Contact; }
    }

    public static class Physics
    {
        static readonly HashSet<KeyValuePair<Collider, Collider>> s_Ignored = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static void Reset() { s_Ignored.Clear(); }

        public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }

        public static void IgnoreCollision(Collider a, Collider b, bool ignore)
        {
            if (ignore)
            {
                s_Ignored.Add(new KeyValuePair<Collider, Collider>(a, b));
                s_Ignored.Add(new KeyValuePair<Collider, Collider>(b, a));
            }
            else
            {
                s_Ignored.Remove(new KeyValuePair<Collider, Collider>(a, b));
                s_Ignored.Remove(new KeyValuePair<Collider, Collider>(b, a));
            }
        }

        public static bool GetIgnoreCollision(Collider a, Collider b)
        {
            return s_Ignored.Contains(new KeyValuePair<Collider, Collider>(a, b));
        }
    }

    public struct JointMotor
    {
        public float targetVelocity;
        public float force;
    }

    public class Joint : Component
    {
        public Vector3 anchor;
        public Rigidbody connectedBody;
    }

    public class HingeJoint : Joint
    {
        public bool useSpring;
        public bool useMotor;
        public JointMotor motor;
    }

    public class ConfigurableJoint : Joint
    {
    }

    public class Cloth : Component
    {
        public CapsuleCollider[] capsuleColliders = new CapsuleCollider[0];

        /// <summary>
        /// Empty body: no cloth motion is cleared, unlike Unity.
        /// </summary>
        public void ClearTransformMotion() { }
    }
}
