/// <summary>
/// On start, reports game completion to achievement2ndPlay, then calls finish.
/// </summary>
public class Unlock2ndPlay : CtrlFinite
{
	
	public Unlock2ndPlay ()
	{
		
	}

	public override void started ()
	{
		AchievementController.getInstance().achievement2ndPlay.gameFinished();
		finish ();
	}
	
	public override void ticked ()
	{
	}
}
