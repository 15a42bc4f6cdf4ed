/*
 * Once the game first reaches the playing state, replaces every material slot on all mesh and
 * skinned mesh renderers under CL.Fella with CustomMat. ChangeMat and Reset only raise a flag, and
 * FixedUpdate does the swap on its next step. firstChange makes the automatic request happen only
 * once for each instance of this component.
 */
using UnityEngine;

public class LvlCyberworld : MonoBehaviour
{
    CurrentLevel CL;

    MeshRenderer[] FellaMR;
    SkinnedMeshRenderer[] FellaSMR;
    public Material CustomMat;
    Material[] intMaterials;

    private bool firstChange = false;

    private bool DoChange = false;
    // Start is called before the first frame update
    void Start()
    {
        CL = GameObject.Find("LevelStuff").GetComponent<CurrentLevel>();
    }

    void FixedUpdate()
    {
        if(Globals.CurrentState == State.Playing && firstChange == false)
        {
            ChangeMat();
            firstChange = true;
        }

        if(DoChange == true && CL.Fella.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0) != null)
        {
            FellaMR = CL.Fella.GetComponentsInChildren<MeshRenderer>();
            FellaSMR = CL.Fella.GetComponentsInChildren<SkinnedMeshRenderer>();

            foreach (MeshRenderer MR in FellaMR)
            {
                // A fresh array sized to this renderer's slot count, so a renderer with 3 slots
                // gets CustomMat in all 3; assigning it back replaces every slot at once.
                intMaterials = new Material[MR.materials.Length];

                for (int i = 0; i < intMaterials.Length; i++)
                {
                   intMaterials[i] = CustomMat;

                }
                MR.materials = intMaterials;
            }

            foreach (SkinnedMeshRenderer SMR in FellaSMR)
            {
                intMaterials = new Material[SMR.materials.Length];

                for (int i = 0; i < intMaterials.Length; i++)
                {
                    intMaterials[i] = CustomMat;

                }
                SMR.materials = intMaterials;
            }

            // Clearing the flag means each request swaps materials once rather than on every
            // physics step.
            DoChange = false;
        }
    }

    public void Reset()
    {
        ChangeMat();
    }

    public void ChangeMat()
    {
        DoChange = true;
    }
}
