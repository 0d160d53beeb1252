/// <summary>
/// Base for a named Steam achievement: subclasses load and save progress through IStats and report
/// completion via isDone, and changed raises eChanged to notify listeners.
/// </summary>
public abstract class Achievement
{
	public delegate void AchievementEventHandler (Achievement achievement);
	
	public event AchievementEventHandler eChanged = delegate {};
	
	string _name = "Achievement_X";

	protected Achievement ()
	{
	}
	
	public abstract void saveToSteam (ManagedSteam.IStats steamStats);

	public abstract void setFromSteam (ManagedSteam.IStats steamStats);

	public abstract bool isDone ();

	public string getName ()
	{
		return _name;
	}
	
	protected void setName (string n)
	{
		_name = n;
	}
	
	public void changed ()
	{
		eChanged (this);
	}
}
