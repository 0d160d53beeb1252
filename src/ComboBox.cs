/*
 * Draws an immediate-mode dropdown. Each Show call renders a button and, while the list is open, a
 * scrollable one-column selection grid, then returns the selected index. Open state is kept per
 * instance, but the static useControlID and forceToUnShow are shared by every instance, so
 * clicking one box's button closes the list of another on a later Show call. A mouse release
 * closes an open list at the end of the call, after the grid has had its chance to register a
 * pick.
 */
using UnityEngine;

public class ComboBox
{
	/// <summary>
	/// Set when a different instance's button is clicked; the next Show call on any instance clears
	/// it and closes that instance's list.
	/// </summary>
	private static bool forceToUnShow = false;

	private bool isClickedComboButton = false;
	private int selectedItemIndex = 0;
	private Rect rect;
	private GUIContent buttonContent;
	private GUIContent[] listContent;
	private string buttonStyle;
	private string boxStyle;
	private GUIStyle listStyle;
	
	// Scroll position of the selection grid when it's opened.
	private Vector2 scrollPosition = Vector2.zero;
	
	/// <summary>
	/// Lists longer than this get a fixed-height container with a scroll view.
	/// </summary>
	private int maxEntries = 8;

	private Rect gridRect;
	private Rect listRect;
	private Rect dropdownRect;

	public ComboBox (Rect rect, GUIContent buttonContent, GUIContent[] listContent, GUIStyle listStyle)
	{
		this.rect = rect;
		this.buttonContent = buttonContent;
		this.listContent = listContent;
		this.buttonStyle = "button";
		this.boxStyle = "box";
		this.listStyle = listStyle;
	}
	
	public ComboBox(Rect rect, GUIContent buttonContent, GUIContent[] listContent, string buttonStyle, string boxStyle, GUIStyle listStyle)
	{
		this.rect = rect;
		this.buttonContent = buttonContent;
		this.listContent = listContent;
		this.buttonStyle = buttonStyle;
		this.boxStyle = boxStyle;
		this.listStyle = listStyle;
	}
	
	/// <summary>
	/// Control ID of the box whose button was clicked last; -1 until the first click.
	/// </summary>
	private static int useControlID = -1;
	
	public int Show() 
	{
		
		if (forceToUnShow){
			forceToUnShow = false;
			isClickedComboButton = false;		
		}
		
		bool done = false;
		int controlID = GUIUtility.GetControlID(FocusType.Passive);
		
		if (Event.current.GetTypeForControl(controlID) == EventType.MouseUp)
		{
			// Input.mousePosition has its origin at the bottom left, so y is flipped to match GUI
			// coordinates, whose origin is the top left.
			Vector2 v2 = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			//close dropdown list if scrollbar is clicked
			if (isClickedComboButton){
				// Only a release inside the dropdown but outside the list, which is the scrollbar
				// strip, keeps the list open. When the list fits, both rects are equal and any
				// release closes it.
				if (!listRect.Contains(v2) && dropdownRect.Contains(v2)){					
					Debug.Log("SCROLLBAR");
				}else{
					done = true;
				}
			}

		}

		if (GUI.Button (rect, buttonContent,buttonStyle))
		{
			
			if (useControlID == -1) {
				useControlID = controlID;
				isClickedComboButton = false;
			} 
				
			if (useControlID != controlID) {
				forceToUnShow = true;
				useControlID = controlID;
			}
			isClickedComboButton = true;
		}

		if (isClickedComboButton)
		{
			// Hvis der findes højst 8 elementer
			if (listContent.Length <= maxEntries)
			{
				dropdownRect = new Rect(rect.x + 1,
				                 rect.y + listStyle.CalcHeight(listContent[0], 1.0f),
				                 rect.width - 2,
				                 listStyle.CalcHeight(listContent[0], 1.0f) * listContent.Length);
				listRect = dropdownRect;
			}
			else
			{
				//container rechteck
				dropdownRect = new Rect(rect.x + 1,
				                        rect.y + listStyle.CalcHeight(listContent[0], 1.0f),
				                 	    rect.width - 2, 
				                        listStyle.CalcHeight(listContent[0], 1.0f) * maxEntries);
				
				//liste größer als container
				listRect = new Rect(rect.x + 2,
				                    rect.y + listStyle.CalcHeight(listContent[0], 1.0f),
				                    rect.width - 22,  
				                    listStyle.CalcHeight(listContent[0], 1.0f) * listContent.Length);
				
				//background rectangle
				GUI.Box (new Rect (rect.x + 1,
				                   rect.y-2 + listStyle.CalcHeight(listContent[0], 1.0f),
				                   rect.width -2,
				                   listStyle.CalcHeight(listContent[0], 1.0f) * maxEntries + 3), string.Empty);
			}

			scrollPosition = GUI.BeginScrollView(dropdownRect, scrollPosition, listRect);

			int newListSelectedItemIndex = GUI.SelectionGrid(listRect, selectedItemIndex, listContent, 1, listStyle);

            if (newListSelectedItemIndex != selectedItemIndex)
			{
				selectedItemIndex = newListSelectedItemIndex;
	            // The button then shows the chosen entry's content.
	            buttonContent = listContent[selectedItemIndex];
			}
			
			GUI.EndScrollView();
		}
		
		// Closing is applied only after the grid was drawn, so the click that chose an item still
		// counts.
		if (done)
			isClickedComboButton = false;
		
		return selectedItemIndex;
	}
	
	public int SelectedItemIndex
	{
		get { return selectedItemIndex; }
		// Unlike setSelection, this does not update the button's content.
		set { selectedItemIndex = value; }
	}

	public void setPosition(Rect inRect){
		rect = inRect; 
	}

	/// <summary>
	/// The index must lie within listContent.
	/// </summary>
	public void setSelection(int inSelection){
		selectedItemIndex = inSelection;
		buttonContent = listContent[selectedItemIndex];
	}
}
