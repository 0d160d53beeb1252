/*
 * Registers itself as Manager.player on Awake and holds the ID of the item at hand.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public string itemIDAtHand = string.Empty;

	public void Awake ()
	{
		Manager.player = this;
	}

	public string getItemIDAtHand ()
	{
		return itemIDAtHand;
	}
}
