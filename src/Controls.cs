/*
 * Loads, shows, rebinds and saves control bindings for a controls menu. Start builds the default
 * action set, then overwrites it with bindings saved under the "Bindings" key and gathers the
 * active button rows. SetKey puts an action slot into listen mode and disables MenuInteract.
 * Update then waits for the next key press, which re-enables MenuInteract after a short delay.
 * While no rebind is pending, it refreshes every binding label each frame.
 */
using UnityEngine;
using System.Collections;
using InControl;
using UnityEngine.UI;

public class Controls : MonoBehaviour
{

	public MyCharacterActions characterActions;
	private MenuInteract MI;

	public Transform[] Buttons;
	public GameObject ButtonsParent;
	private int Childcount = 0;
	
	
	private string binding;
	
	private string saveData;
	
	private bool SettingBind;

	private float bindtimer;

	/// <summary>
	/// Defaults must exist before LoadBindings, because Load overwrites the existing action set and
	/// does nothing when nothing was saved.
	/// </summary>
	void Start()
	{
		characterActions = MyCharacterActions.CreateWithDefaultBindings();
		
		LoadBindings();
		

		MI = GetComponent<MenuInteract>();
		ButtonsParent = GameObject.Find("Buttons");
		SetBtns();
		UpdateBindListing();

	}
	
	void Update()
	{
		// While a rebind is pending the labels are not refreshed, so the "_" placeholder from
		// SetKey stays visible until a key is pressed.
		if(SettingBind)
		{
			if(Input.anyKeyDown == true)
			{

				// MenuInteract comes back only after 0.1 seconds, so the same key press is not
				// also taken as a menu input.
				StartCoroutine(SetBinding());
				SettingBind = false;
			}
		}
		else
		{
			// The Buttons indexes match active-child slots from SetBtns: 3–8 show the first
			// binding and 11–14 the second. Slot 10 shows the stick choice stored by SetStick.
			Buttons[3].GetChild(1).GetComponent<Text>().text = characterActions.Left.Bindings[0].Name;
			Buttons[4].GetChild(1).GetComponent<Text>().text = characterActions.Right.Bindings[0].Name;
			Buttons[5].GetChild(1).GetComponent<Text>().text = characterActions.Crouch.Bindings[0].Name;
			Buttons[6].GetChild(1).GetComponent<Text>().text = characterActions.Use.Bindings[0].Name;
			Buttons[7].GetChild(1).GetComponent<Text>().text = characterActions.Bail.Bindings[0].Name;
			Buttons[8].GetChild(1).GetComponent<Text>().text = characterActions.Retry.Bindings[0].Name;
			Buttons[10].GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("MoveStick");

		    Buttons[11].GetChild(1).GetComponent<Text>().text = characterActions.Crouch.Bindings[1].Name;
			Buttons[12].GetChild(1).GetComponent<Text>().text = characterActions.Use.Bindings[1].Name;
			Buttons[13].GetChild(1).GetComponent<Text>().text = characterActions.Bail.Bindings[1].Name;
			Buttons[14].GetChild(1).GetComponent<Text>().text = characterActions.Retry.Bindings[1].Name;

		}
	}

	public void SaveBindings()
	{
		print("saving ctrls...");
		// Serialises every action's bindings to one string; LoadBindings reads back the same key.
		saveData = characterActions.Save();
		PlayerPrefs.SetString("Bindings", saveData);
		
		
		
	}
	private void LoadBindings()
	{
		if(PlayerPrefs.HasKey("Bindings"))
		{
			print("loading ctrls...");
			saveData = PlayerPrefs.GetString("Bindings");
			characterActions.Load(saveData);

		}
	}
	public void ResetBindings()
	{
		characterActions.Reset();
	}
	
	IEnumerator SetBinding()
	{
			yield return new WaitForSeconds(0.1f);
			MI.enabled = true;
	}

	public void SetStick()
	{
		// A missing key counts as "Left Stick", so the first call stores "Right Stick". Later
		// calls flip between the two.
		if(PlayerPrefs.GetString("MoveStick") == "Left Stick" || !PlayerPrefs.HasKey("MoveStick"))
			{
				PlayerPrefs.SetString("MoveStick", "Right Stick");
			}
			else
			{
				PlayerPrefs.SetString("MoveStick", "Left Stick");
			}
	}

	/// <summary>
	/// Button 3 or 4 replaces the first binding of Actions 0 or 1. Buttons 5–8 replace the first
	/// binding of Actions 4–7, and 11–14 the second binding of Actions 4–7. Button 10 only logs.
	/// </summary>
	public void SetKey(int i)
	{

		Buttons[i].GetChild(1).GetComponent<Text>().text = "_";

		if(i == 3)
		{
			print("Rebind " + characterActions.Left.Bindings[0].Name);
			characterActions.Actions[0].ListenForBindingReplacing(characterActions.Actions[0].Bindings[0]);
		}
		else if(i == 4)
		{
			print("Rebind " + characterActions.Right.Bindings[0].Name);
			characterActions.Actions[1].ListenForBindingReplacing(characterActions.Actions[1].Bindings[0]);
		}
		else if(i == 5)
		{
			print("Rebind " + characterActions.Crouch.Bindings[0].Name);
			characterActions.Actions[4].ListenForBindingReplacing(characterActions.Actions[4].Bindings[0]);
		}
		else if(i == 6)
		{
			print("Rebind " + characterActions.Use.Bindings[0].Name);
			characterActions.Actions[5].ListenForBindingReplacing(characterActions.Actions[5].Bindings[0]);
		}
		else if(i == 7)
		{
			print("Rebind " + characterActions.Bail.Bindings[0].Name);
			characterActions.Actions[6].ListenForBindingReplacing(characterActions.Actions[6].Bindings[0]);
		}
		else if(i == 8)
		{
			print("Rebind " + characterActions.Retry.Bindings[0].Name);
			characterActions.Actions[7].ListenForBindingReplacing(characterActions.Actions[7].Bindings[0]);
		}
		else if(i == 10)
		{
			print("Rebind movement");
		}
		else if(i == 11)
		{
			print("Rebind " + characterActions.Crouch.Bindings[1].Name);
			characterActions.Actions[4].ListenForBindingReplacing(characterActions.Actions[4].Bindings[1]);
		}
		else if(i == 12)
		{
			print("Rebind " + characterActions.Use.Bindings[1].Name);
			characterActions.Actions[5].ListenForBindingReplacing(characterActions.Actions[5].Bindings[1]);
		}
		else if(i == 13)
		{
			print("Rebind " + characterActions.Bail.Bindings[1].Name);
			characterActions.Actions[6].ListenForBindingReplacing(characterActions.Actions[6].Bindings[1]);
		}
		else if(i == 14)
		{
			print("Rebind " + characterActions.Retry.Bindings[1].Name);
			characterActions.Actions[7].ListenForBindingReplacing(characterActions.Actions[7].Bindings[1]);
		}
		
		print("listen to prompt");
		MI.enabled = false;
		SettingBind = true;
	}
	

	
	/// <summary>
	/// Buttons is sized by active children, so an active child without the "Button" tag still uses
	/// up an index.
	/// </summary>
	void SetBtns()
	{
		for(int v = 0; v < ButtonsParent.transform.childCount; v++)
		{
			if(ButtonsParent.transform.GetChild(v).gameObject.activeSelf == true)
			{
				Childcount++;
			}
		 	

		}
		print("Buttons here: " + Childcount);
		Buttons = new Transform[Childcount];

		// Slots count the active children only, so an inactive child takes no slot. Untagged
		// children leave their entry null.
		int slot = 0;
		for(int i = 0; i < ButtonsParent.transform.childCount; i++)
		{
			
			
			if(ButtonsParent.transform.GetChild(i).gameObject.activeSelf == true)
			{
				if(ButtonsParent.transform.GetChild(i).gameObject.tag == "Button")
				{
					Buttons[slot] = ButtonsParent.transform.GetChild(i);
				}
				slot++;
             	
            
			}
			
        }
         
	}

    void UpdateBindListing()
    {
        print("updating texts...");
    }

	
}
