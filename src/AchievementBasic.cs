/*
 * Unlocked by doAchievement, which calls changed only the first time; loading reads the Steam
 * achievement of its name, and saving writes no stat.
 */
using ManagedSteam;

// An achievement that one event unlocks.
public class AchievementBasic : Achievement
{
	private bool _done = false;

	public AchievementBasic (string n)
	{
		setName (n);
	}

	public override void saveToSteam (IStats steamStats)
	{
	}

	public override void setFromSteam (IStats steamStats)
	{
		steamStats.GetAchievement (getName (), out _done);
	}

	public override bool isDone ()
	{
		return _done;
	}

	public void doAchievement ()
	{
		if (!_done) {
			_done = true;
			changed ();
		}
	}
}
