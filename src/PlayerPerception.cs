/*
 * Holds per-player perception state shared between controllers. CtrlMouseLook writes the focused
 * object and its in-range flag, and CtrlNormalHighlight reads highlightNormal to decide which
 * objects sit on the Highlight layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerPerception : MonoBehaviour
{
    private List<InteractionObject> _highlightNormal = new List<InteractionObject>();
    private List<InteractionObject> _highlightSpot = new List<InteractionObject>();

    private InteractionObject _focusInteraction;

    private bool _focusInRange = false;

    private bool _hotspot = false;

    public GameObject hotspotHighlight;

    public List<InteractionObject> highlightNormal
    {
        get { return _highlightNormal; }
        set { _highlightNormal = value; }
    }

    public List<InteractionObject> highlightSpot
    {
        get { return _highlightSpot; }
        set { _highlightSpot = value; }
    }

    public InteractionObject focusInteraction
    {
        get { return _focusInteraction; }
        set { _focusInteraction = value; }
    }

    public bool focusInRange
    {
        get { return _focusInRange; }
        set { _focusInRange = value; }
    }

    public bool hotspot
    {
        get { return _hotspot; }
        set { _hotspot = value; }
    }

    public bool dirty = false;

    public float focusTime = 0;

    public Speaker speaker;

    public int cachedSpeechbubbleId = -1;

    public float bubbleDelay = 0.25f;

    public HeadLookController headLookController;

    public void Start()
    {
        Manager.eResetGame += reset;
    }

    /// <summary>
    /// Runs on Manager.eResetGame. The lists are replaced rather than cleared, so code still
    /// holding the old list objects keeps their contents. Focus, flags and all other fields keep
    /// their values.
    /// </summary>
    public void reset()
    {
        highlightNormal = new List<InteractionObject>();
        highlightSpot = new List<InteractionObject>();
    }
}
