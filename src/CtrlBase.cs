/*
 * tick runs started once on the first tick after each (re)start, then ticked, and returns whether
 * it ran. Setting isTicking to false calls stopped and arms started for the next tick. ninjaStop
 * halts without either.
 */
using UnityEngine;

// A very generic game component that will be ticked every update cycle and by that forms the basis for most ctrl scripts.
public class CtrlBase : MonoBehaviour
{
	[System.NonSerialized]internal bool _isTicking = true;
	internal bool _firstTick = true;

	public bool isTicking {
		get {
			return this._isTicking;
		}
		set {
			if (this._isTicking != value) {
				if (!value) {
					this.stopped ();
					this._firstTick = true;
				}
				this._isTicking = value;
			} else {
			}
		}
	}

	public bool tick ()
	{
		if (this.isTicking) {
			if (this._firstTick) {
				this._firstTick = false;
				this.started ();
			}
			this.ticked ();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Forces stopped and the reset of _firstTick even when already ticking.
	/// </summary>
	public void startFresh ()
	{
		this.isTicking = false;
		this.isTicking = true;
	}

	public void ninjaStop ()
	{
		// Bypasses the setter: stopped is not called and _firstTick is kept, so resuming skips
		// started if it already ran.
		this._isTicking = false;
	}

	public virtual void ticked ()
	{
		
	}

	public virtual void started ()
	{
		
	}

	public virtual void stopped ()
	{
		
	}

	public virtual void OnDestroy ()
	{
		delete ();
	}

	public virtual void delete ()
	{
		
	}

	public void OnDrawGizmos ()
	{
		if (this._isTicking) {
			Gizmos.DrawIcon (this.transform.position + new Vector3 (0, 0.2f, -0.1f), "running.png", true);
		}
	}
}
