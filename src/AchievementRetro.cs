/*
 * Holds one achievement flag, which is read from Steam and set when the game finishes while
 * PlaythroughTracker's getSaved is false. saveToSteam writes nothing, because the controller sets
 * the achievement itself once isDone is true.
 */
using ManagedSteam;

public class AchievementRetro : Achievement
{
	private bool _superRetroDone = false;
	
	public AchievementRetro (string n)
	{
		setName (n);
	}
	
	public override void saveToSteam (IStats steamStats)
	{
	}
	
	public override void setFromSteam (IStats steamStats)
	{
		steamStats.GetAchievement (getName (), out _superRetroDone);
	}
	
	public override bool isDone ()
	{
		return _superRetroDone;
	}
	
	public void gameFinished ()
	{
		if (!PlaythroughTracker.getInstance ().getSaved ()) {
			_superRetroDone = true;
			changed ();
		}
	}
}
