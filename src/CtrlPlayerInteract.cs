/*
 * On release of Fire1 with something focused, interacts when in range. When the focus is out of
 * range but has an interaction, it logs, plays the errorRange sound and runs a side-specific
 * sequence.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerPerception))]
public class CtrlPlayerInteract : CtrlBase
{
    private PlayerPerception perception;

    public string errorRange = "Jim_cannotreach";

    public CtrlFinite errorRangeSequenceRight;
    public CtrlFinite errorRangeSequenceLeft;

    public void Start()
    {
        Manager.playerControllers.Add(this);
        perception = GetComponent<PlayerPerception>();
    }

    public override void ticked()
    {
        if (perception.focusInteraction != null && Input.GetButtonUp("Fire1"))
        {
            if (perception.focusInRange)
            {
                perception.focusInteraction.interact();
            }
            else if (perception.focusInteraction.hasInteraction())
            {
                Manager.logger.info("[*]Interaction [*]Range Error, [*]Item used: " + Manager.player.getItemIDAtHand() + "[*]at Interaction: " + perception.focusInteraction.name + "[*]", this);
                AudioController.Play(errorRange);

                // Focus left of the player (smaller x) picks the left sequence; equal or greater x
                // picks the right one.
                if (perception.focusInteraction.transform.position.x < Manager.player.transform.position.x)
                {
                    Manager.hookTriggerController(errorRangeSequenceLeft);
                }
                else
                {
                    Manager.hookTriggerController(errorRangeSequenceRight);
                }
            }
        }
    }
}
