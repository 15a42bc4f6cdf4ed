using UnityEngine;
using InControl;

/// <summary>
/// Keeps Globals.device on the active gamepad and Globals.IsGamepad on whichever kind of input was
/// used last: the gamepad, or the keyboard and mouse.
/// </summary>
public class DetectInput : MonoBehaviour
{
    void Awake()
    {
        // Set here so that Start methods (MenuInteract) can already read Globals.device.
        Globals.device = InputManager.ActiveDevice;
    }

    void Update()
    {
        Globals.device = InputManager.ActiveDevice;

        // A pad button press means gamepad (anyKeyDown counts pad buttons too). Else a key, a mouse
        // button or moving the mouse means keyboard/mouse, and otherwise any gamepad control away
        // from rest means gamepad. With no input at all the last choice stays.
        if (Globals.device.AnyButtonWasPressed)
        {
            Globals.IsGamepad = true;
        }
        else if (Input.anyKeyDown || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)
            || Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
        {
            Globals.IsGamepad = false;
        }
        else if (Globals.device.IsActive)
        {
            Globals.IsGamepad = true;
        }
    }
}
