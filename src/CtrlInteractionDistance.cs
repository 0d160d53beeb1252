/*
 * Highlights interaction objects the player stands within touch range of. The first pass adds them
 * to the shared highlightNormal list and a local cache. The second pass removes cached ones that
 * have moved out of range, been deactivated or been disabled.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(PlayerPerception))]
public class CtrlInteractionDistance : CtrlBase
{
    public LayerMask spotLayer;

    public float range = 2f;

    private PlayerPerception perception;

    private Transform playerTransform;

    /// <summary>
    /// Objects this controller added to highlightNormal. It is cleared on game reset through
    /// eResetGame.
    /// </summary>
    private List<InteractionObject> cacheList = new List<InteractionObject>();

    public void Start()
    {
        Manager.playerControllers.Add(this);
        perception = GetComponent<PlayerPerception>();
        playerTransform = Manager.player.transform;
        Manager.eResetGame += reset;

    }

    public override void ticked()
    {
        // The sphere only preselects candidates on spotLayer; each object's own touch range
        // decides.
        Collider[] hitColliders = Physics.OverlapSphere(playerTransform.position, range, spotLayer);

        foreach (Collider col in hitColliders)
        {
            InteractionObject io = col.GetComponent<InteractionObject>();
            // Example: touch range 1.5 at distance 1.2 is added; at 1.6 it is removed below. At
            // exactly 1.5 it is neither added nor removed.
            if (io != null && Vector3.Distance(io.transform.position, playerTransform.position) < io.getTouchRange() && io.isEnabled)
            {
                if (!perception.highlightNormal.Contains(io))
                {
                    perception.highlightNormal.Add(io);
                }
                if (!cacheList.Contains(io))
                {
                    cacheList.Add(io);
                }
            }
        }

        //Rückweg
        for (int i = cacheList.Count - 1; i >= 0; i--)
        {
            InteractionObject cached = cacheList[i];
            if (Vector3.Distance(cached.transform.position, playerTransform.position) > cached.getTouchRange() || !cached.gameObject.activeSelf || !cached.isEnabled)
            {
                if (perception.highlightNormal.Contains(cached))
                {
                    perception.highlightNormal.Remove(cached);
                    cacheList.Remove(cached);
                }
            }

        }
    }

    public void reset()
    {
        cacheList = new List<InteractionObject>();
    }
}
