/// <summary>
/// On start, tells achievementSpeedRun the game finished, then calls finish.
/// </summary>
public class UnlockSpeedRun : CtrlFinite
{
	public UnlockSpeedRun ()
	{
		
	}

	public override void started ()
	{
		AchievementController.getInstance().achievementSpeedRun.gameFinished();
		finish ();
	}
	
	public override void ticked ()
	{
	}
}
