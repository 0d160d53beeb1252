using ManagedSteam;

// Done when a playthrough finishes after another one finished before; playthroughs are told apart by
// their start time, and the first finished one is kept in the Steam stat "<name>_first".
public class Achievement2ndPlay : Achievement
{
	private bool _done = false;
	private int _firstPlaythroughStart = 0;

	public Achievement2ndPlay (string n)
	{
		setName (n);
	}

	public override void saveToSteam (IStats steamStats)
	{
		steamStats.SetStat (getName () + "_first", _firstPlaythroughStart);
	}

	public override void setFromSteam (IStats steamStats)
	{
		steamStats.GetAchievement (getName (), out _done);
		steamStats.GetStat (getName () + "_first", out _firstPlaythroughStart);
	}

	public override bool isDone ()
	{
		return _done;
	}

	public void gameFinished ()
	{
		int start = PlaythroughTracker.getInstance ().getCurrentStartTime ();
		if (_firstPlaythroughStart == 0) {
			_firstPlaythroughStart = start;
		} else if (_firstPlaythroughStart != start) {
			_done = true;
		}
		changed ();
	}
}
