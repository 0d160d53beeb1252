/*
 * Registers itself as Manager.uiController in Awake and holds the mouse display controller.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
	public MouseDisplayController mouseDisplayController = new MouseDisplayController ();

	public void Awake ()
	{
		Manager.uiController = this;
	}
}
