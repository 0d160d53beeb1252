using UnityEngine;

// Says speech bubbles, one at a time, until they are muted.
public class Speaker : MonoBehaviour
{
	private Bubble displayed = null;
	private int displayedId = -1;
	private int lastId = 0;

	// the bubble on display keeps its id
	public int say (Bubble bubble)
	{
		if (bubble != displayed) {
			displayed = bubble;
			displayedId = ++lastId;
			Manager.logger.info ("Says: " + bubble.text, this);
		}
		return displayedId;
	}

	public bool isDisplaying ()
	{
		return displayed != null;
	}

	public void mute (int id)
	{
		if (id == displayedId) {
			displayed = null;
		}
	}
}
