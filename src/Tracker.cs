/*
 * Base component for an unlockable item: unlock sets the flag, runs the subclass hook unlocked,
 * then optionally raises eChanged with itself; subclasses supply an integer key.
 */
using UnityEngine;

public abstract class Tracker : MonoBehaviour
{
	public delegate void TrackerEventHandler (Tracker t);
	
	/// <summary>
	/// Starts with an empty delegate, so raising the event needs no null check.
	/// </summary>
	public event TrackerEventHandler eChanged = delegate {};
	
	private bool _unlocked = false;
	
	protected Tracker ()
	{
	}
	
	public bool isUnlocked ()
	{
		return _unlocked;
	}
	
	public void unlock ()
	{
		unlock (true);
	}
	
	public void unlock (bool fireChangedEvent)
	{
		_unlocked = true;
		unlocked ();
		if (fireChangedEvent) {
			eChanged (this);
		}
	}
	
	protected virtual void unlocked ()
	{
	}
	
	public abstract int getKey ();
}
