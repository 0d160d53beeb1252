/*
 * Shows one highlight marker at each PlayerPerception.highlightSpot position while
 * perception.hotspot is set, reusing instantiated markers by index. Markers beyond the current
 * spot count are hidden, and all are hidden once when the flag goes off.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(PlayerPerception))]
public class CtrlHotspotHighlight : CtrlBase
{
    private PlayerPerception perception;

    /// <summary>
    /// Markers are created lazily and never destroyed, so the pool only grows to the largest spot
    /// count seen.
    /// </summary>
    private List<Transform> pool = new List<Transform>();

    /// <summary>
    /// Lets the hide-all pass run once per switch-off instead of on every tick.
    /// </summary>
    private bool deactivated = true;

    public void Start()
    {
        Manager.playerControllers.Add(this);
        perception = GetComponent<PlayerPerception>();
    }

    public override void ticked()
    {
        if (perception.hotspot)
        {
            deactivated = false;
            for (int i = 0; i < perception.highlightSpot.Count; i++)
            {
                if (i >= pool.Count)
                {
                    addToPool(perception.highlightSpot[i].transform.position);
                }
                else
                {
                    updatePooled(i, perception.highlightSpot[i].transform.position);
                }
            }
            // Example: with 5 pooled markers and 3 spots, indices 3 and 4 are hidden.
            for (int i = perception.highlightSpot.Count; i < pool.Count; i++)
            {
                deactivatePooled(i);
            }
        }
        else if (!deactivated)
        {
            deactivatePooled();
            deactivated = true;
        }
    }

    private void addToPool(Vector3 position)
    {
        pool.Add((Instantiate(perception.hotspotHighlight, position, Quaternion.identity) as GameObject).transform);
    }

    private void updatePooled(int i, Vector3 position)
    {
        pool[i].position = position;
        activatePooled(i);
    }

    private void activatePooled(int i)
    {
        pool[i].gameObject.SetActive(true);
    }

    private void deactivatePooled(int i)
    {
        pool[i].gameObject.SetActive(false);
    }

    private void deactivatePooled()
    {
        for (int i = 0; i < pool.Count; i++)
        {
            deactivatePooled(i);
        }
    }

}
