/*
 * Fires the inspector-assigned UE1 event at Start, only in Iron mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class LvlIronFella : MonoBehaviour
{
    public UnityEvent UE1;

    void Start()
    {
        if (Globals.CurrentMode == Mode.Iron)
        {
            UE1.Invoke();
        }
    }
}
