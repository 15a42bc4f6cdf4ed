/*
 * When a mouse pointer enters a menu item, moves the MenuInteract indicator to that item's
 * position. Items inside a "ButtonPlus" parent use the parent's sibling index, so the indicator
 * lands on the whole row. Entry is ignored in gamepad mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class HoverCode : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler 
{
	
	public MenuInteract MI;

	public UnityEvent UE_Hover;
	public UnityEvent UE_Click;
	public UnityEvent UE_Less;
	public UnityEvent UE_More;
	public UnityEvent UE_HoverExit;

	public bool Hovering;

	void Start()
	{
	
		// MI falls back to the MenuInteract on the hierarchy root when none is assigned.
		if(MI == null)
		{
			MI = transform.root.GetComponent<MenuInteract>();
		}
	}


	public void OnPointerEnter(PointerEventData eventData)
	{
		if(!Globals.IsGamepad)
		{
		  	print("hover on: " + transform.name);
		
		    Hovering = true;

		    if(transform.parent.tag == "ButtonPlus")
		    {
		    	print("setting to: " + transform.parent.GetSiblingIndex());
		    	MI.SetIndicatorPos(transform.parent.GetSiblingIndex());
		    }
		    else
		    {
		    	MI.SetIndicatorPos(transform.GetSiblingIndex());
		    }
		}

	}
	
	public void OnPointerExit(PointerEventData eventData)
	{
		Hovering = false;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
	}
}
