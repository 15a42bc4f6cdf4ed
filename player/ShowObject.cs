// The player's `show OBJ`: one object's place and the state of its engine parts (sound, body,
// materials, particles, animation, joints, colliders) and its children, for the effects that put
// no text on screen.
using System.IO;
using System.Linq;
using UnityEngine;

public static class ShowObject
{
    public static void Print(GameObject go, TextWriter output)
    {
        Transform t = go.transform;
        output.WriteLine(Commands.PathOf(t) + " at " + t.position + " rot " + t.eulerAngles + " tag " + go.tag);
        foreach (Component c in go.GetComponents<Component>())
        {
            string s = Describe(c);
            if (s != null)
            {
                output.WriteLine("  " + s);
            }
        }
        foreach (Transform child in t)
        {
            output.WriteLine("  child " + child.name + " at local " + child.localPosition + (child.gameObject.activeSelf ? "" : " (off)"));
        }
    }

    private static string Describe(Component c)
    {
        string type = c.GetType().Name;
        switch (c)
        {
            case AudioSource a:
                return type + " " + (a.clip != null ? a.clip.name : "") + (a.isPlaying ? " playing" : " stopped")
                    + " volume " + a.volume.ToString("F2") + " pitch " + a.pitch.ToString("F2");
            case Rigidbody r:
                return type + (r.isKinematic ? " kinematic" : "") + " velocity " + r.velocity + " angular " + r.angularVelocity
                    + " drag " + r.drag + "/" + r.angularDrag;
            case Renderer r:
                return type + (r.enabled ? "" : " off") + " " + string.Join(", ", r.sharedMaterials.Select(m => m == null ? "none"
                    : m.name + (m.GetFloat("_Cutoff") != 0 ? " _Cutoff " + m.GetFloat("_Cutoff").ToString("F2") : "")));
            case ParticleSystem p:
                return type + (p.isPlaying ? " playing" : "") + " rate " + p.emission.rateOverTime.constant.ToString("F0");
            case UnityEngine.UI.Image i:
                return type + " " + (i.sprite != null ? i.sprite.name : "") + " colour " + i.color;
            case Animation a:
                return type + (a.isPlaying ? " playing" : " stopped");
            case HingeJoint h:
                return type + " motor " + h.motor.targetVelocity + " force " + h.motor.force;
            case Joint j:
                return type + " anchor " + j.anchor;
            case Collider col:
                return type + (col.isTrigger ? " trigger" : "") + (col.enabled ? "" : " off");
        }
        return null;
    }
}
