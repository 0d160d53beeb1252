/// <summary>
/// On start, unlocks the assigned tracker, then calls finish.
/// </summary>
public class UnlockAchievementTracker : CtrlFinite
{
	public Tracker tracker;
	
	public UnlockAchievementTracker ()
	{
	}
	
	public override void started ()
	{
		tracker.unlock();
		finish ();
	}
	
	public override void ticked ()
	{
	}
}
