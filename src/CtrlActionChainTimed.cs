/*
 * Counts down a random wait between waittimeMin and waittimeMax seconds on each tick, then hooks
 * actionChain through the Manager. It then either draws a new wait or stops when repeat is false.
 */
using UnityEngine;

public class CtrlActionChainTimed : CtrlBase
{
	public CtrlFinite actionChain;
	public bool enabledAtStart = true;
	public bool unhookChainWhenStopped = false;
	private float countdownTimer = 0f;
	public float waittimeMin = 5f;
	public float waittimeMax = 7f;
	public bool repeat = true;

	public CtrlActionChainTimed ()
	{
	
	}
	
	public void Awake ()
	{
		// Setting isTicking to false here calls stopped, whose zeroed timer Start then overwrites
		// with a random wait.
		isTicking = enabledAtStart;
	}
	
	public void Start ()
	{
		Manager.playerControllers.Add (this);
		countdownTimer = Random.Range (waittimeMin, waittimeMax);
	}
	
	public override void ticked ()
	{
		countdownTimer -= Time.deltaTime;
		if (countdownTimer <= 0f) {
			// ausloesen
			Manager.hookTriggerController (actionChain);
			if (repeat) {
				countdownTimer = Random.Range (waittimeMin, waittimeMax);
			} else {
				isTicking = false;
			}
		}
	}
	
	public override void stopped ()
	{
		if (unhookChainWhenStopped) {
			Manager.unhookFiniteController (actionChain);
		}
		// A zero timer makes the chain fire on the first tick after a restart, without waiting a
		// new random time.
		countdownTimer = 0f;
	}
}
