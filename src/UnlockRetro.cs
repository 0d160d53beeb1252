/// <summary>
/// On start, tells achievementRetro the game finished, then calls finish.
/// </summary>
public class UnlockRetro : CtrlFinite
{
	public UnlockRetro ()
	{
	}
	
	public override void started ()
	{
		AchievementController.getInstance().achievementRetro.gameFinished();
		finish ();
	}
	
	public override void ticked ()
	{
	}
}
