/*
 * Keeps the player's focus feedback in step with PlayerPerception.focusInteraction by comparing it
 * each tick with the object cached on the previous tick. When the focus changes, the old focus is
 * torn down (cursor, head look, highlight, speech bubble) and the new one is set up. When the
 * focus stays the same, focusTime grows, the cursor is refreshed and a look-at bubble is requested
 * once bubbleDelay passes.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerPerception))]
public class CtrlFocusHighlight : CtrlBase
{
    /// <summary>
    /// Focus seen on the previous tick, or null. updateHighlight also uses it to know which object
    /// may need removing from highlightNormal.
    /// </summary>
    private InteractionObject cachedInteraction = null;

    private PlayerPerception perception;

    public void Start()
    {
        Manager.playerControllers.Add(this);
        perception = GetComponent<PlayerPerception>();
    }

    public override void ticked()
    {
        // Example: if the focus moves from A to B in one tick, the kill step removes A's highlight
        // and the new step adds B's. A to null runs only the kill step, and null to B runs only
        // the new step.
        if (cachedInteraction != perception.focusInteraction)
        {
            if (cachedInteraction != null)
            {
                killFocusHighlight();
            }
            if (perception.focusInteraction != null)
            {
                newFocusHighlight();
            }
        }
        else if (perception.focusInteraction != null)
        {
            updateFocusHighlight();
        }
    }

    private void updateFocusHighlight()
    {
        perception.focusTime += Time.deltaTime;
        updateMouseCursor();

        if (perception.focusTime > perception.bubbleDelay)
        {
            // Uses the near bubble when in range and the far one otherwise. Every tick past
            // bubbleDelay asks again, and the latest id is kept so killFocusHighlight can mute it.
            Bubble inBubble = perception.focusInRange ? perception.focusInteraction.getLookAtBubble() : perception.focusInteraction.getLookAtFarBubble();

            if (inBubble != null)
            {
                perception.cachedSpeechbubbleId = perception.speaker.say(inBubble);
            }
        }

        updateHighlight();
    }

    private void newFocusHighlight()
    {
        if (perception.headLookController != null)
        {
            perception.headLookController.targetTransform = perception.focusInteraction.transform;
        }

        perception.focusInteraction.lookAt();

        // Cached before updateHighlight, so the Contains check tests the new object, finds it
        // absent and can add it.
        cachedInteraction = perception.focusInteraction;
        updateHighlight();
        Manager.logger.info("[*]Look At: " + perception.focusInteraction.name, this);
    }

    private void killFocusHighlight()
    {
        Manager.uiController.mouseDisplayController.changeCursor(CursorType.NORMAL);

        if (perception.headLookController != null)
        {
            perception.headLookController.targetTransform = null;
        }

        // Must run while cachedInteraction still holds the old object: the focus now differs from
        // it, so it is removed. After nulling, the check would test null and the old highlight
        // would stay.
        updateHighlight();

        perception.focusTime = 0f;
        cachedInteraction = null;

        if (perception.speaker.isDisplaying())
        {
            perception.speaker.mute(perception.cachedSpeechbubbleId);
            perception.cachedSpeechbubbleId = -1;
        }
    }

    /// <summary>
    /// Cursor is chosen by priority: objects tagged Player first, then objects with a fixed look
    /// cursor, then the overload weighing interaction, reachability, range and item flags.
    /// </summary>
    private void updateMouseCursor()
    {
        if (perception.focusInteraction.tag.Equals("Player"))
        {
            Manager.uiController.mouseDisplayController.changeCursor(CursorType.PUTT_ON);
        }
        else if (perception.focusInteraction.hasFixedLookMouseCursor())
        {
            Manager.uiController.mouseDisplayController.changeCursor(CursorType.LOOK);
        }
        else
        {
            Manager.uiController.mouseDisplayController.changeCursor(perception.focusInteraction.hasInteraction(), perception.focusInteraction.canInteract(), perception.focusInRange, perception.focusInteraction.givesItem(), perception.focusInteraction.needsItem());
        }
    }

    /// <summary>
    /// Does one of two things per call: it drops the cached object once it leaves range or focus,
    /// or it adds the in-range focus unless that focus sits on the InteractivePlayer layer.
    /// </summary>
    private void updateHighlight()
    {
        if (perception.highlightNormal.Contains(cachedInteraction))
        {
            if (!perception.focusInRange || perception.focusInteraction != cachedInteraction)
            {
                perception.highlightNormal.Remove(cachedInteraction);
            }
        }
        else
        {
            if (perception.focusInRange && perception.focusInteraction != null && perception.focusInteraction.gameObject.layer != LayerMask.NameToLayer("InteractivePlayer"))
            {
                perception.highlightNormal.Add(perception.focusInteraction);
            }

        }
    }
}
