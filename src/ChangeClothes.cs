using UnityEngine;
using UnityEngine.UI;
using InControl;

public class ChangeClothes : MonoBehaviour
{
	public int[] ClothesInt = new int[8];
	private int[] ClothesIntSet = new int[8];
	private GameObject[] btn = new GameObject[8];
	private int[] ClothesCount = new int[8];
	private int[] UnlockedCount = new int[8];
	private MenuInteract MI;
	private SaveCode SC;
	private FellaCamCode FCC;
	
	private GameObject SectionDesc;
	private GameObject Desc;
	private Text DescTitleText;
	private Text DescText;
	
    public GameObject DescWearBtn;

	private int followingItem;

	private Color32 Col_Set;
	private Color32 Col_Changing;
	private int CurrentItem;
	private int CurrentCat;

	public GetDressed[] GD;

	void Start()
	{
		MI = GetComponent<MenuInteract>();
		SC = GameObject.Find("Code").GetComponent<SaveCode>();
		FCC = GetComponent<FellaCamCode>();
		SectionDesc = GameObject.Find("Section-Desc");
		Desc = GameObject.Find("Desc");

		DescTitleText = GameObject.Find("Text_DescTitle").GetComponent<Text>();
		DescText = GameObject.Find("Text_Desc").GetComponent<Text>();
		
		Desc.SetActive(false);

		Col_Set = new Color32(240, 235, 216, 255);
        Col_Changing = new Color32(150, 150, 150, 255);

		

		ClothesInt[0] = 0; // do not edit, unused index
		ClothesInt[1] = SC.charHat[Globals.Player]; 
		ClothesInt[2] = SC.charFace[Globals.Player];
		ClothesInt[3] = SC.charNeck[Globals.Player];
		ClothesInt[4] = SC.charShirt[Globals.Player]; 
		ClothesInt[5] = SC.charPants[Globals.Player];
		ClothesInt[6] = SC.charShoes[Globals.Player];
		ClothesInt[7] = SC.charStilts[Globals.Player];
			
		
		btn[0] = null;
		btn[1] = GameObject.Find("Button-Hat");
		btn[2] = GameObject.Find("Button-Face");
		btn[3] = GameObject.Find("Button-Neck");
		btn[4] = GameObject.Find("Button-Shirt");
		btn[5] = GameObject.Find("Button-Pants");
		btn[6] = GameObject.Find("Button-Shoes");
		btn[7] = GameObject.Find("Button-Stilts");

		for(int i = 1; i < GD.Length; i++)
		{
			ClothesIntSet[i] = ClothesInt[i];
			ClothesCount[i] = GD[i].Items.Length - 1; // compensate for counting from 0
			foreach(GameObject go in GD[i].Items)
			{
				if(SC.clothes[go.GetComponent<ClothingInfo>().ItemNum] == 1)
				{
					UnlockedCount[i]++;
				}
			}

			if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
			{
				btn[i].transform.GetChild(0).GetComponent<Text>().text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameENG;
			}
            else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
			{
				btn[i].transform.GetChild(0).GetComponent<Text>().text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameSWE;
			}
            else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
			{
				btn[i].transform.GetChild(0).GetComponent<Text>().text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameFIN;
			}
            else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
			{
				btn[i].transform.GetChild(0).GetComponent<Text>().text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameKOR;
			}
            else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
			{
				btn[i].transform.GetChild(0).GetComponent<Text>().text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameCHI;
			}
            else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
			{
				btn[i].transform.GetChild(0).GetComponent<Text>().text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameFRA;
			}
			btn[i].transform.GetChild(3).GetComponent<Text>().text = UnlockedCount[i] + " / " + Mathf.RoundToInt(ClothesCount[i] + 1);
			
			float pc = (float)UnlockedCount[i] / (float)(ClothesCount[i] + 1);
			btn[i].transform.GetChild(4).GetComponent<RectTransform>().sizeDelta = new Vector2(pc * 300, 9);
			if(pc == 1)
			{
				btn[i].transform.GetChild(4).GetComponent<Image>().color = new Vector4(0.0f, 1.0f, 0.0f, 0.1f);
			}
			
			
			GD[i].ChangeClothes();
		}
		ClothesIntSet[0] = 0;
		print("HatCount: " + ClothesCount[1] + " | FaceCount: " + ClothesCount[2] + " | NeckCount: " + ClothesCount[3]+ " | ShirtCount: " + ClothesCount[4] + " | PantsCount: " + ClothesCount[5] + " | ShoesCount: " + ClothesCount[6] + " | StiltsCount: " + ClothesCount[7]);
	}

	void OnEnable()
	{
		Globals.Player = 0;
		SetClothes();

	}

	public void ToggleDesc(bool b)
	{
		Desc.SetActive(b);
		UpdateDesc();
	}

	public void UpdateDesc()
	{
		if(MI.IndNum == 0)
		{
			FCC.FellaCamTarget = new Vector3(0, -101.0f, -10.0f);
            FCC.FellaRotTarget = 0;
            
            DescTitleText.text = "";
            DescText.text = "";
		}

		else
		{
            
            FCC.FellaCamTarget = GD[MI.IndNum].CamPos;
            FCC.FellaRotTarget = GD[MI.IndNum].FellaRotTarget;
		}

        FCC.FellaCamTimer = 0;

		for(int i = 1; i < GD.Length; i++)
		{
			if(MI.IndNum == i)
			{
				if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
				{
					btn[i].transform.GetChild(0).GetComponent<Text>().text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameENG;

                    DescTitleText.text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameENG;
                    DescText.text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().InfoENG;
					
					
				}
				else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
				{
					btn[i].transform.GetChild(0).GetComponent<Text>().text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameSWE;


                    DescTitleText.text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameSWE;
                    DescText.text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().InfoSWE;
					
				}
				else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
				{
					btn[i].transform.GetChild(0).GetComponent<Text>().text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameFIN;

                    DescTitleText.text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameFIN;
                    DescText.text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().InfoFIN;
				}
				else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
				{
					btn[i].transform.GetChild(0).GetComponent<Text>().text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameKOR;
                    

                    DescTitleText.text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameKOR;
                    DescText.text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().InfoKOR;
				}
                else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
				{
					btn[i].transform.GetChild(0).GetComponent<Text>().text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameCHI;
                    

                    DescTitleText.text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameCHI;
                    DescText.text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().InfoCHI;
				}
                else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
				{
					btn[i].transform.GetChild(0).GetComponent<Text>().text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameFRA;
                    

                    DescTitleText.text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().NameFRA;
                    DescText.text = GD[i].Items[ClothesInt[i]].GetComponent<ClothingInfo>().InfoFRA;
				}
			}
		}
        if(FCC.FellaCamTarget != FCC.FellaCam.transform.position)
        {
            FCC.FellaCamTimer = 0;
        }
	}
	

	public void ChangeItem(int i) // i = 0 to go backwards, 1 to go forwards
	{
		for(int j = 1; j < GD.Length; j++)
		{
			if(MI.IndNum == j)
			{
				CurrentItem = int.Parse(j.ToString() + ClothesInt[j].ToString("D2"));
				CurrentCat = j * 100;


				if(i == 0)
				{
					if(ClothesInt[j] == 0)
					{
						for(int k = ClothesCount[j]; k >= 0; k--)
						{
							if(SC.clothes[(CurrentCat + k)] != 0)
							{
								followingItem = k;
								break;
							}
						}
					}
					else
					{
						for(int k = ClothesInt[j] - 1; k >= 0; k--)
						{
							if(SC.clothes[(CurrentCat + k)] == 0)
							{
								for(int l = ClothesCount[j]; l >= 0; l--)
									{
										if(SC.clothes[(CurrentCat + l)] != 0)
										{
											followingItem = l;
											break;
										}
									}

							}
							else
							{
								followingItem = k;
								break;
							}
						}
					}
				}
				else if(i == 1)
				{
					if(ClothesInt[j] == ClothesCount[j])
					{
						followingItem = 0;
					}
					else
					{
						for(int k = ClothesInt[j] + 1; k <= ClothesCount[j]; k++)
						{
							
							if(SC.clothes[(CurrentCat + k)] != 1)
							{
								followingItem = 0;
							}
							else
							{
								followingItem = k;
								break;
							}
						}
					}
				}
				ClothesInt[j] = followingItem;

				
			}
		}
		


		UpdateDesc();
		SetItem();
	}

	public void SetItem()
	{
		print("SetItem: MI.IndNum: " + MI.IndNum);
		for(int i = 1; i < GD.Length; i++)
		{
			if(i == MI.IndNum)
			{
				print("changing clothingitem: " + ClothesInt[i]);
                SC.SaveChar("char" + GD[i].gameObject.name, ClothesInt[i]);
                ClothesIntSet[i] = ClothesInt[i];
				btn[i].transform.GetChild(0).GetComponent<Text>().color = Col_Set;
				GD[i].ChangeClothes();
                ToggleDesc(true);
			}
		}
		UpdateDesc();
	}
	
	private void SetClothes()
	{
		for(int i = 1; i < GD.Length; i++)
		{
			GD[i].ChangeClothes();
		
		}
	}
	
}
