/*
 * Holds what the player can do with a scene object. Calling interact hooks its action chain into
 * the Manager when canInteract allows it, or else logs the item at hand. To allow it, the object
 * must be enabled and have an interaction. If it names a needed item, the player must hold exactly
 * that item. Range and bubbles are only stored here and read through getters.
 */
using UnityEngine;

// Something in the scene that the player can look at and interact with through its action chain.
public class InteractionObject : MonoBehaviour
{
	public bool isEnabled = true;
	public float touchRange = 2f;
	public CtrlFinite interaction;
	public bool fixedLookMouseCursor = false;
	public string givesItemID = string.Empty;
	public string neededItemID = string.Empty;
	public Bubble lookAtBubble;
	public Bubble lookAtFarBubble;

	public float getTouchRange ()
	{
		return touchRange;
	}

	public InteractionObject getObject ()
	{
		return this;
	}

	public void lookAt ()
	{
		Manager.logger.info ("Looked at.", this);
	}

	public void interact ()
	{
		if (canInteract ()) {
			// Restarts the chain even if it is already running, since hookTriggerController calls
			// startFresh each time.
			Manager.hookTriggerController (interaction);
		} else {
			Manager.logger.info ("Can't interact with item: " + Manager.player.getItemIDAtHand (), this);
		}
	}

	public bool hasInteraction ()
	{
		return interaction != null;
	}

	public bool canInteract ()
	{
		// With no needed item the held item is ignored; otherwise the IDs must match exactly.
		return isEnabled && hasInteraction () && (!needsItem () || Manager.player.getItemIDAtHand () == neededItemID);
	}

	public bool givesItem ()
	{
		return givesItemID != string.Empty;
	}

	public bool needsItem ()
	{
		return neededItemID != string.Empty;
	}

	public bool hasFixedLookMouseCursor ()
	{
		return fixedLookMouseCursor;
	}

	public Bubble getLookAtBubble ()
	{
		return lookAtBubble;
	}

	public Bubble getLookAtFarBubble ()
	{
		return lookAtFarBubble;
	}
}
