/*
 * Dresses one clothing slot of the character, chosen by this GameObject's name. The slots are Hat,
 * Face, Neck, Shirt, Pants, Shoes and Stilts. Start finds the SaveCode component, and the first
 * Update then calls ChangeClothes once. For each slot, the item index comes from the preview
 * component CC when its object is active, and otherwise from the saved choice for Globals.Player.
 * Hats, faces and necks are instantiated from Resources as children of this slot. Shirts, pants,
 * shoes and stilts instead copy materials onto existing renderers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetDressed : MonoBehaviour
{
    public ChangeClothes CC; //If from the main menu, this is of the clothes to try on. If from the level, this this is of what we're checking to see if it's unlocked.

    /// <summary>
    /// Save data holding each player's chosen item index for each slot. Start looks it up under an
    /// object whose name depends on the scene.
    /// </summary>
    SaveCode SC;
    CurrentLevel CL;
    GameObject CurrentHat;
    GameObject CurrentFace;
    GameObject CurrentNeck;

    /// <summary>
    /// Indexed by the saved or previewed item number. For hats, faces and necks only the entry's
    /// name is used, to load a same-named prefab. For the other slots its MeshRenderer material and
    /// ClothingInfo are read.
    /// </summary>
    public GameObject[] Items; //All possible clothes we can wear

    public int Unlocked; //1 if unlocked, 0 if no
    /// <summary>
    /// Limits Update to applying clothes once, so any later change has to call ChangeClothes
    /// directly.
    /// </summary>
    bool SetupDone;
    public MeshRenderer[] ShoesMesh; //Shoe Meshes
    public MeshRenderer[] StiltsMesh; //Stilts Meshes
    public Transform[] StiltsExtra;
    public MeshRenderer[] Arm; //Shirt Arms Mesh
    public MeshRenderer[] Leg; //Shirt Legs Mesh

    public Vector3 CamPos; //From the main menu, you can try on clothes while the Cam is in a certain pos (closer to the body than in a level). This says in the ChangeClothes which position to use.
    public float FellaRotTarget; //In the main menu, the player turns to a target rot.

    // Start is called before the first frame update
    void Start()
    {
        // Build index 0 is the main menu, where SaveCode sits on the Code object; every other
        // scene keeps it on LevelStuff.
        if (SceneManager.GetActiveScene().buildIndex == 0) //main menu
        {
            SC = GameObject.Find("Code").GetComponent<SaveCode>();
        }
        else
        {
            SC = GameObject.Find("LevelStuff").GetComponent<SaveCode>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Globals.Player is an int, so this check passes on the first Update; by then Start has
        // already set SC.
        if (!SetupDone && Globals.Player != null)
        {
            ChangeClothes();

            SetupDone = true;
        }
    }

    /// <summary>
    /// Nothing happens if the name matches none of the seven slots. CC.ClothesInt is read at slots
    /// 1 to 7 in this order: hat, face, neck, shirt, pants, shoes, stilts.
    /// </summary>
    public void ChangeClothes()
    {
        if(gameObject.name == "Hat") //You're gonna wear a hat!
        {
            // The old hat is knocked off with HatFlip rather than destroyed, so it detaches and
            // falls; HatCode removes it once it drops below y -120.
            if(CurrentHat != null)
            {
                CurrentHat.GetComponent<HatCode>().HatFlip();
            }
            if (CC != null && CC.gameObject.activeSelf == true) //If this is from the main menu
            {
                // For example, if ClothesInt[1] is 2, this loads Clothes/Hats/ followed by the
                // name of Items[2] and parents the copy under this slot.
                CurrentHat = Instantiate((GameObject)Resources.Load("Clothes/Hats/"+Items[CC.ClothesInt[1]].name, typeof(GameObject)), transform);
            }
            else //ingame this time
            {
                CurrentHat = Instantiate((GameObject)Resources.Load("Clothes/Hats/" + Items[SC.charHat[Globals.Player]].name, typeof(GameObject)), transform);
            }
        }
        else if(gameObject.name == "Face") //Change the face
        {
            if (CurrentFace != null)
            {
                // Face and neck items are destroyed before their replacement is created, which
                // leaves only the new one under the slot.
                Destroy(CurrentFace);
            }
            if (CC != null && CC.gameObject.activeSelf == true)
            {
                CurrentFace = Instantiate((GameObject)Resources.Load("Clothes/Face/" + Items[CC.ClothesInt[2]].name, typeof(GameObject)), transform);
            }
            else
            {
                CurrentFace = Instantiate((GameObject)Resources.Load("Clothes/Face/" + Items[SC.charFace[Globals.Player]].name, typeof(GameObject)), transform);
            }
        }
        else if (gameObject.name == "Neck") //Change the neck
        {
            if (CurrentNeck != null)
            {
                Destroy(CurrentNeck);
            }
            if (CC != null && CC.gameObject.activeSelf == true)
            {
                CurrentNeck = Instantiate((GameObject)Resources.Load("Clothes/Neck/" + Items[CC.ClothesInt[3]].name, typeof(GameObject)), transform);
            }
            else
            {
                CurrentNeck = Instantiate((GameObject)Resources.Load("Clothes/Neck/" + Items[SC.charNeck[Globals.Player]].name, typeof(GameObject)), transform);
            }
        }
        else if (gameObject.name == "Shirt")
        {
            if (CC != null && CC.gameObject.activeSelf == true)
            {
                // Assigning material gives this renderer its own copy of the item's shared
                // material. The arm renderers keep their own material and only take the item's
                // first ClothingInfo colour and its _Glossiness value.
                GetComponent<MeshRenderer>().material = Items[CC.ClothesInt[4]].GetComponent<MeshRenderer>().sharedMaterial;
                for (int i = 0; i < Arm.Length; i++)
                {
                    Arm[i].material.color = Items[CC.ClothesInt[4]].GetComponent<ClothingInfo>().Col[0];
                    Arm[i].material.SetFloat("_Glossiness", Items[CC.ClothesInt[4]].GetComponent<MeshRenderer>().sharedMaterial.GetFloat("_Glossiness"));
                }
            }
            else
            {
                GetComponent<MeshRenderer>().material = Items[SC.charShirt[Globals.Player]].GetComponent<MeshRenderer>().sharedMaterial;
                for (int i = 0; i < Arm.Length; i++)
                {
                    Arm[i].material.color = Items[SC.charShirt[Globals.Player]].GetComponent<ClothingInfo>().Col[0];
                    Arm[i].material.SetFloat("_Glossiness", Items[SC.charShirt[Globals.Player]].GetComponent<MeshRenderer>().sharedMaterial.GetFloat("_Glossiness"));
                }
            }
        }
        else if (gameObject.name == "Pants")
        {
            if (CC != null && CC.gameObject.activeSelf == true)
            {
                // Pants follow the shirt pattern, with the leg renderers taking the colour and
                // gloss.
                GetComponent<MeshRenderer>().material = Items[CC.ClothesInt[5]].GetComponent<MeshRenderer>().sharedMaterial;
                for (int i = 0; i < Leg.Length; i++)
                {
                    Leg[i].material.color = Items[CC.ClothesInt[5]].GetComponent<ClothingInfo>().Col[0];
                    Leg[i].material.SetFloat("_Glossiness", Items[CC.ClothesInt[5]].GetComponent<MeshRenderer>().sharedMaterial.GetFloat("_Glossiness"));
                }
            }
            else
            {
                GetComponent<MeshRenderer>().material = Items[SC.charPants[Globals.Player]].GetComponent<MeshRenderer>().sharedMaterial;
                for (int i = 0; i < Leg.Length; i++)
                {
                    Leg[i].material.color = Items[SC.charPants[Globals.Player]].GetComponent<ClothingInfo>().Col[0];
                    Leg[i].material.SetFloat("_Glossiness", Items[SC.charPants[Globals.Player]].GetComponent<MeshRenderer>().sharedMaterial.GetFloat("_Glossiness"));
                }
            }
        }
        else if (gameObject.name == "Shoes")
        {
            if (CC != null && CC.gameObject.activeSelf == true)
            {
                for (int i = 0; i < ShoesMesh.Length; i++)
                {
                    // Every shoe renderer gets the same item material.
                    ShoesMesh[i].material = Items[CC.ClothesInt[6]].GetComponent<MeshRenderer>().sharedMaterial;
                }
            }
            else
            {
                for (int i = 0; i < ShoesMesh.Length; i++)
                {
                    ShoesMesh[i].material = Items[SC.charShoes[Globals.Player]].GetComponent<MeshRenderer>().sharedMaterial;
                }
            }
        }
        else if (gameObject.name == "Stilts")
        {
            if (CC != null && CC.gameObject.activeSelf == true)
            {
                for (int i = 0; i < StiltsMesh.Length; i++)
                {
                    StiltsMesh[i].material = Items[CC.ClothesInt[7]].GetComponent<MeshRenderer>().sharedMaterial;
                }
            }
            else
            {
                for (int i = 0; i < StiltsMesh.Length; i++)
                {
                    StiltsMesh[i].material = Items[SC.charStilts[Globals.Player]].GetComponent<MeshRenderer>().sharedMaterial;
                }
                // Only on the in-game path, and only when the stilt item has an ExtraObj, a copy
                // of it is parented to each StiltsExtra anchor.
                if (Items[SC.charStilts[Globals.Player]].GetComponent<ClothingInfo>().ExtraObj != null)
                {
                    for (int i = 0; i < StiltsExtra.Length; i++)
                    {
                        Instantiate(Items[SC.charStilts[Globals.Player]].GetComponent<ClothingInfo>().ExtraObj, StiltsExtra[i]);
                    }
                }
            }
        }
    }
}
