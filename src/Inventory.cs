using UnityEngine;

public class Inventory : MonoBehaviour
{
	// the inventory's area on the screen, in GUI space
	public Rect screenArea = new Rect (0, 0, 0, 0);

	public void Awake ()
	{
		Manager.inventory = this;
	}

	public bool isMouseOverInventory ()
	{
		return screenArea.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y));
	}
}
