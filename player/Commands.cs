// The player's typed commands: one a line, fed to the running scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    public const string Usage = "commands: frames N | key K | unkey K | tap K | pad C [V] | mouse DX DY | move OBJ X Y Z"
        + " | touch A B | hit A B | leave A B | point OBJ | show";

    // Keys held by tap, released after the next frame.
    private static readonly List<KeyCode> tapped = new List<KeyCode>();

    // Contacts begun by touch (Trigger) or hit and not yet ended by leave.
    private class Contact
    {
        public GameObject A, B;
        public bool Trigger;
    }

    private static readonly List<Contact> contacts = new List<Contact>();

    /// <summary>
    /// Forgets tapped keys and contacts, and has the engine's physics steps go on with the
    /// contacts; Game.Boot calls it.
    /// </summary>
    public static void Reset()
    {
        tapped.Clear();
        contacts.Clear();
        Engine.PhysicsStep = Stay;
    }

    /// <summary>
    /// Runs one command line; what it has to say goes to output. Blank lines and lines starting
    /// with # do nothing.
    /// </summary>
    public static void Execute(string line, TextWriter output)
    {
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return;
        }
        try
        {
            Run(w, output);
        }
        catch (CommandError e)
        {
            output.WriteLine(e.Message);
        }
        catch (Exception e)
        {
            // A script that throws while handling a pointer or contact is logged, as Unity does.
            Debug.LogException(e);
        }
    }

    private static void Run(string[] w, TextWriter output)
    {
        switch (w[0].ToLowerInvariant())
        {
            case "frames":
                Need(w, 2);
                Frames(Int(w[1]));
                break;
            case "key":
                Need(w, 2);
                Input.SetKey(Key(w[1]), true);
                break;
            case "unkey":
                Need(w, 2);
                Input.SetKey(Key(w[1]), false);
                break;
            case "tap":
                Need(w, 2);
                Input.SetKey(Key(w[1]), true);
                tapped.Add(Key(w[1]));
                break;
            case "pad":
                Need(w, 2);
                InputManager.ActiveDevice.SetControl(Control(w[1]), w.Length > 2 ? Float(w[2]) : 1f);
                break;
            case "mouse":
                Need(w, 3);
                Input.SetMouseAxes(Float(w[1]), Float(w[2]));
                break;
            case "move":
                Need(w, 5);
                Obj(w[1]).transform.position = new Vector3(Float(w[2]), Float(w[3]), Float(w[4]));
                break;
            case "touch":
                Need(w, 3);
                Begin(Obj(w[1]), Obj(w[2]), true);
                break;
            case "hit":
                Need(w, 3);
                Begin(Obj(w[1]), Obj(w[2]), false);
                break;
            case "leave":
                Need(w, 3);
                Leave(Obj(w[1]), Obj(w[2]));
                break;
            case "point":
                Need(w, 2);
                EventSystem.PointerEnter(Obj(w[1]));
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine(Usage);
                break;
        }
    }

    /// <summary>
    /// Runs n frames; a tapped key is released after the first.
    /// </summary>
    private static void Frames(int n)
    {
        for (int i = 0; i < n && !Engine.QuitRequested; i++)
        {
            Engine.Frame();
            foreach (KeyCode k in tapped)
            {
                Input.SetKey(k, false);
            }
            tapped.Clear();
        }
    }

    /// <summary>
    /// A's collider enters B's trigger (touch) or A and B collide (hit): the enter message, then
    /// the stay message on each physics step until leave.
    /// </summary>
    private static void Begin(GameObject a, GameObject b, bool trigger)
    {
        Send(a, b, trigger, "Enter");
        contacts.Add(new Contact { A = a, B = b, Trigger = trigger });
    }

    /// <summary>
    /// Ends the contact between A and B with its exit message; with none begun, a collision's.
    /// </summary>
    private static void Leave(GameObject a, GameObject b)
    {
        Contact c = contacts.Find(x => (x.A == a && x.B == b) || (x.A == b && x.B == a));
        contacts.Remove(c);
        Send(a, b, c != null && c.Trigger, "Exit");
    }

    /// <summary>
    /// Engine.PhysicsStep: the stay message for each contact whose objects both exist and are
    /// active; the others are over.
    /// </summary>
    private static void Stay()
    {
        contacts.RemoveAll(c => c.A == null || c.B == null || !c.A.activeInHierarchy || !c.B.activeInHierarchy);
        foreach (Contact c in contacts.ToArray())
        {
            Send(c.A, c.B, c.Trigger, "Stay");
        }
    }

    /// <summary>
    /// One contact message both ways, unless either collider is off or the pair is ignored,
    /// checked once before both sides hear it. A trigger message names the other collider, a
    /// collision the other with the contact at its position.
    /// </summary>
    private static void Send(GameObject a, GameObject b, bool trigger, string phase)
    {
        Collider ca = ColliderOf(a);
        Collider cb = ColliderOf(b);
        if (!ca.enabled || !cb.enabled || Physics.GetIgnoreCollision(ca, cb))
        {
            return;
        }
        string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
        Deliver(cb, message, trigger ? ca : new Collision(ca, a.transform.position));
        Deliver(ca, message, trigger ? cb : new Collision(cb, b.transform.position));
    }

    /// <summary>
    /// As in Unity: to the collider's object, and to its rigidbody's object when that is another.
    /// </summary>
    private static void Deliver(Collider to, string message, object arg)
    {
        GameObject target = to.gameObject;
        Rigidbody rb = to.attachedRigidbody;
        target.SendMessage(message, arg);
        if (rb != null && rb.gameObject != target && rb.gameObject.activeInHierarchy)
        {
            rb.gameObject.SendMessage(message, arg);
        }
    }

    private static Collider ColliderOf(GameObject go)
    {
        Collider c = go.GetComponent<Collider>();
        if (c == null)
        {
            c = go.GetComponentInChildren<Collider>();
        }
        if (c == null)
        {
            throw new CommandError(go.name + " has no collider");
        }
        return c;
    }

    /// <summary>
    /// The scene, the game's state and mode, every active Text, the button each menu has selected
    /// and the last frame's GUI labels.
    /// </summary>
    private static void Show(TextWriter output)
    {
        Scene scene = SceneManager.GetActiveScene();
        output.WriteLine("scene " + scene.buildIndex + " " + scene.name + "  state " + Globals.CurrentState
            + "  mode " + Globals.CurrentMode);
        foreach (GameObject root in scene.GetRootGameObjects())
        {
            ShowTexts(root.transform, output);
        }
        // The select indicator sits on this button of each menu on screen.
        foreach (MenuInteract mi in UnityEngine.Object.FindObjectsOfType<MenuInteract>())
        {
            if (mi.enabled && mi.Buttons != null && mi.IndNum >= 0 && mi.IndNum < mi.Buttons.Length && mi.Buttons[mi.IndNum] != null)
            {
                output.WriteLine("  selected: " + PathOf(mi.Buttons[mi.IndNum]));
            }
        }
        foreach (string text in GUI.LastFrameTexts)
        {
            output.WriteLine("  gui: " + OneLine(text));
        }
    }

    private static void ShowTexts(Transform t, TextWriter output)
    {
        Canvas canvas = t.GetComponent<Canvas>();
        if (!t.gameObject.activeSelf || (canvas != null && !canvas.enabled))
        {
            return;
        }
        Text text = t.GetComponent<Text>();
        if (text != null && text.enabled)
        {
            output.WriteLine("  " + PathOf(t) + ": " + OneLine(text.text));
        }
        InputField field = t.GetComponent<InputField>();
        if (field != null)
        {
            output.WriteLine("  " + PathOf(t) + ": [" + field.text + "]");
        }
        foreach (Transform child in t)
        {
            ShowTexts(child, output);
        }
    }

    public static string PathOf(Transform t)
    {
        StringBuilder sb = new StringBuilder(t.name);
        for (Transform p = t.parent; p != null; p = p.parent)
        {
            sb.Insert(0, p.name + "/");
        }
        return sb.ToString();
    }

    private static string OneLine(string s)
    {
        return (s ?? "").Replace("\r", "").Replace("\n", " | ");
    }

    private static GameObject Obj(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            throw new CommandError("no active object " + name);
        }
        return go;
    }

    private static KeyCode Key(string s)
    {
        KeyCode k;
        if (!Enum.TryParse(s, true, out k) || int.TryParse(s, out _))
        {
            throw new CommandError("no key " + s + " (KeyCode names: A, Return, Space, Escape, UpArrow ...)");
        }
        return k;
    }

    private static InputControlType Control(string s)
    {
        InputControlType c;
        if (!Enum.TryParse(s, true, out c) || int.TryParse(s, out _))
        {
            throw new CommandError("no pad control " + s + " (Action1..Action4, Command, LeftStickX, DPadUp ...)");
        }
        return c;
    }

    private static int Int(string s)
    {
        int i;
        if (!int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
        {
            throw new CommandError("not a whole number: " + s);
        }
        return i;
    }

    private static float Float(string s)
    {
        float f;
        if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
        {
            throw new CommandError("not a number: " + s);
        }
        return f;
    }

    private static void Need(string[] w, int n)
    {
        if (w.Length < n)
        {
            throw new CommandError(Usage);
        }
    }

    private class CommandError : Exception
    {
        public CommandError(string message) : base(message)
        {
        }
    }
}
