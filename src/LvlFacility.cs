/*
 * Ends a level in stages. EndLevel freezes the player's body and stilts and swaps all its renderer
 * materials to TeleportMat. Update then raises the material cutoff over about two seconds and
 * changes scene once. With NextScene empty, it goes to the next build index and records progress;
 * otherwise it loads the named scene. Reset rewinds the sequence.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LvlFacility : MonoBehaviour
{
    CurrentLevel CL;
    SaveCode SaveCode;

    MeshRenderer[] FellaMR;
    SkinnedMeshRenderer[] FellaSMR;
    public Material TeleportMat;


    bool endit = false;
    /// <summary>
    /// Climbs from 0 toward 0.99 during the fade and is then set to 1, so the scene change fires
    /// only once.
    /// </summary>
    float cutval = 0;

    Material[] intMaterials;

    public string NextScene;

    void Start()
    {
        CL = GameObject.Find("LevelStuff").GetComponent<CurrentLevel>();
        SaveCode = GameObject.Find("LevelStuff").GetComponent<SaveCode>();
        SaveCode.Load(SceneManager.GetActiveScene().buildIndex);

        print("NextScene: " + SceneUtility.GetBuildIndexByScenePath(NextScene));
    }

    // Update is called once per frame
    void Update()
    {
        if (endit == true)
        {
            if (cutval < 0.99f)
            {
                
                // Half the frame time per frame, so reaching 0.99 takes about 1.98 seconds.
                cutval += Time.deltaTime/2;
                foreach (MeshRenderer MR in FellaMR)
                {
                    // Each renderer keeps its own number of slots.
                    intMaterials = MR.sharedMaterials;
                    for (int i = 0; i < intMaterials.Length; i++)
                    {
                        intMaterials[i].SetFloat("_Cutoff", cutval);

                    }
                    MR.materials = intMaterials;
                }

                foreach (SkinnedMeshRenderer SMR in FellaSMR)
                {
                    intMaterials = SMR.sharedMaterials;
                    for (int i = 0; i < intMaterials.Length; i++)
                    {
                        intMaterials[i].SetFloat("_Cutoff", cutval);

                    }
                    SMR.materials = intMaterials;
                }

            }
            else if (cutval != 1)
            {
                if (NextScene == "")
                {
                    // Progress is only raised, so replaying an earlier level never lowers the
                    // saved level.
                    if (SaveCode.currentLevel < SceneManager.GetActiveScene().buildIndex + 1)
                    {
                        SaveCode.SaveCurrentLevel(SceneManager.GetActiveScene().buildIndex + 1);
                    }
                    CL.ChangeScene(SceneManager.GetActiveScene().buildIndex + 1);
                }
                else
                {
                    CL.ChangeScene(SceneUtility.GetBuildIndexByScenePath(NextScene));
                }
                cutval = 1;

            }

        }
    }

    public void Reset()
    {
        cutval = 0;
        endit = false;
    }

    public void EndLevel()
    {
        print("end level");

        // A time is saved only when this run's timer beats the stored best.
        if (CL.timer < SaveCode.bestfinaltime)
        {
            SaveCode.SaveLevelTime(SceneManager.GetActiveScene().buildIndex, CL.stseconds);
        }

        // Making the body and both stilts kinematic stops physics from moving the player while it
        // fades out.
        CL.SC.RB.isKinematic = true;
        CL.SC.Stilt_R.isKinematic = true;
        CL.SC.Stilt_L.isKinematic = true;

        FellaMR = CL.Fella.GetComponentsInChildren<MeshRenderer>();
        FellaSMR = CL.Fella.GetComponentsInChildren<SkinnedMeshRenderer>();

        foreach (MeshRenderer MR in FellaMR)
        {
            // Sized to each renderer's slot count, so every slot gets TeleportMat.
            intMaterials = new Material[MR.materials.Length];

            for (int i = 0; i < intMaterials.Length; i++)
            {
                intMaterials[i] = TeleportMat;



            }
            MR.materials = intMaterials;
        }

        foreach (SkinnedMeshRenderer SMR in FellaSMR)
        {
            intMaterials = new Material[SMR.materials.Length];

            for (int i = 0; i < intMaterials.Length; i++)
            {
                intMaterials[i] = TeleportMat;

            }
            SMR.materials = intMaterials;
        }

        endit = true;
    }
}
