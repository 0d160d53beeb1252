/*
 * Moves every object listed in the perception's highlightNormal onto the Highlight layer and puts
 * it back when it leaves the list. cacheList remembers the root layer of each highlighted object.
 * Each tick, new list entries are cached and switched first. Then cached entries that are no
 * longer listed get their layer restored and are queued in removeList. The queue is emptied only
 * after the dictionary loop ends, because removing from a Dictionary inside its own foreach
 * throws.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(PlayerPerception))]
public class CtrlNormalHighlight : CtrlBase
{
    private PlayerPerception perception;

    private Dictionary<InteractionObject, int> cacheList = new Dictionary<InteractionObject, int>();

    private List<InteractionObject> removeList = new List<InteractionObject>();

    public void Start()
    {
        Manager.playerControllers.Add(this);
        perception = GetComponent<PlayerPerception>();
    }

    public override void ticked()
    {
        if (perception.highlightNormal.Count > 0)
        {
            foreach (InteractionObject obj in perception.highlightNormal)
            {
                if (!cacheList.ContainsKey(obj))
                {
                    addHighlight(obj);
                }
            }
        }

        if (cacheList.Count > 0)
        {
            foreach (KeyValuePair<InteractionObject, int> entry in cacheList)
            {
                if (!perception.highlightNormal.Contains(entry.Key))
                {
                    killHighlight(entry.Key, entry.Value);
                }
            }
            for (int i = removeList.Count - 1; i >= 0; i--)
            {
                cacheList.Remove(removeList[i]);
                removeList.RemoveAt(i);
            }
        }
    }



    private void killHighlight(InteractionObject obj, int cachedLayer)
    {
        if (cacheList.ContainsKey(obj))
        {
            // Unity's null check is also true for destroyed objects, so those skip the layer
            // restore but are still dropped from the cache.
            if (obj != null)
            {
                HelperFunctions.setLayerRecursively(obj.gameObject, cachedLayer);
            }
            removeList.Add(obj);
        }
    }

    private void addHighlight(InteractionObject obj)
    {
        if (!cacheList.ContainsKey(obj))
        {
            cacheList.Add(obj, obj.gameObject.layer);
            HelperFunctions.setLayerRecursively(obj.gameObject, LayerMask.NameToLayer("Highlight"));
        }
    }
}
