using ManagedSteam;

// A count kept in the Steam stat of the achievement's name, done at the goal; its progress is shown
// every step counts (never for a step of 0).
public class AchievementCounter : Achievement
{
	private int _count = 0;
	private int _goal;
	private int _step;

	public AchievementCounter (string n, int goal, int step)
	{
		setName (n);
		_goal = goal;
		_step = step;
	}

	public override void saveToSteam (IStats steamStats)
	{
		steamStats.SetStat (getName (), _count);
		if (_step > 0 && _count % _step == 0 && _count < _goal) {
			steamStats.IndicateAchievementProgress (getName (), (uint)_count, (uint)_goal);
		}
	}

	public override void setFromSteam (IStats steamStats)
	{
		steamStats.GetStat (getName (), out _count);
	}

	public override bool isDone ()
	{
		return _count >= _goal;
	}

	public void increase (int amount = 1)
	{
		_count += amount;
		changed ();
	}
}
