/*
 * Ends the level when the player's torso or head enters this trigger, then dissolves the player.
 * EndLevel marks the state as lost, stops the camera, plays the sound and swaps every player
 * material slot to TeleportMat. Update then raises that material's _Cutoff over about two seconds.
 * Reset re-arms the trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LaserCode : MonoBehaviour
{
    CurrentLevel CL;
    MeshRenderer[] FellaMR;
    public Material TeleportMat;
    bool die;
    float cutval;
    Material[] intMaterials;

    // Start is called before the first frame update
    void Start()
    {
        CL = GameObject.Find("LevelStuff").GetComponent<CurrentLevel>();
    }

    // Update is called once per frame
    void Update()
    {
        if (die == true)
        {
            // cutval grows by deltaTime/2, so starting from 0 it passes 0.99 after roughly two
            // seconds and is then held at 1. AudioMod is zeroed every frame of the fade.
            if (cutval < 0.99f)
            {
                cutval += Time.deltaTime / 2f;
                CL.SC.AudioMod = 0;
                foreach (MeshRenderer mesh in FellaMR)
                {
                    // Every entry is TeleportMat itself, so setting _Cutoff changes it for every
                    // renderer using that material. Each renderer keeps its own number of slots.
                    intMaterials = mesh.sharedMaterials;
                    for (int i = 0; i < intMaterials.Length; i++)
                    {
                        intMaterials[i].SetFloat("_Cutoff", cutval);
                    }
                    mesh.materials = intMaterials;
                }
            }
            else
            {
                cutval = 1f;
            }
        }
    }
    /// <summary>
    /// Clears the fade state so the trigger can fire again; the materials that EndLevel swapped in
    /// are left as they are.
    /// </summary>
    public void Reset()
    {
        cutval = 0;
        die = false;
    }

    public void EndLevel()
    {
        print("end level");
        Globals.CurrentState = State.Lost;
        CL.StopCam = true;
        GetComponent<AudioSource>().Play();
        FellaMR = CL.Fella.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mesh in FellaMR)
        {
            // Each renderer keeps its slot count, but every slot becomes TeleportMat, so the
            // _Cutoff change in Update reaches all of them.
            intMaterials = new Material[mesh.materials.Length];
            for (int i = 0; i < intMaterials.Length; i++)
            {
                intMaterials[i] = TeleportMat;
            }
            mesh.materials = intMaterials;
        }
        die = true;
    }

    void OnTriggerEnter(Collider col)
    {
        // The die check stops a second body part from starting EndLevel again during the fade.
        if ((col.name == "Guy-Torso" && die == false) || (col.name == "Guy-Head" && die == false))
        {
            EndLevel();
        }
    }
}
