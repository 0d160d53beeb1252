/*
 * Sets its flag when the game finishes within _speedRunNeededTime seconds of the playthrough start
 * time. Both times are seconds since a fixed reference date, and otherwise the flag comes from the
 * Steam achievement.
 */
using System;
using ManagedSteam;

public class AchievementSpeedrun : Achievement
{
	private bool _speedRunDone = false;
	private int _speedRunStartTime = 0;
	/// <summary>
	/// 1080 seconds is 18 minutes.
	/// </summary>
	private int _speedRunNeededTime = 1080;
	
	public AchievementSpeedrun (string n)
	{
		setName (n);
	}
	
	public override void saveToSteam (IStats steamStats)
	{
	}
	
	public override void setFromSteam (IStats steamStats)
	{
		steamStats.GetAchievement (getName (), out _speedRunDone);
	}
	
	public override bool isDone ()
	{
		return _speedRunDone;
	}
	
	public void gameFinished ()
	{
		TimeSpan ts = DateTime.Now - new DateTime (2000, 1, 1);
		_speedRunStartTime = PlaythroughTracker.getInstance ().getCurrentStartTime ();
		// Example: with start 1000 and now 1500, 2080 > 1500 and 1000 < 1500, so it is done; at
		// now 2100 it is not.
		if (_speedRunStartTime + _speedRunNeededTime > (int)ts.TotalSeconds && _speedRunStartTime < (int)ts.TotalSeconds) {		
			_speedRunDone = true;
			changed ();
		}
	}
}
