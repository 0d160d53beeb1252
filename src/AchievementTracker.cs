// One element (its key) of a tracker achievement, which it joins when it starts.
public class AchievementTracker : Tracker
{
	public int key = 0;
	// the name of the tracker achievement
	public string achievementName = string.Empty;

	public override int getKey ()
	{
		return key;
	}

	public void Start ()
	{
		AchievementController controller = AchievementController.getInstance ();
		foreach (TrackerAchievement achievement in new TrackerAchievement[] { controller.achievementHakunaMatata, controller.achievementBullInAShop, controller.achievementBirthdayCandle }) {
			if (achievement.getName () == achievementName) {
				achievement.addObserverTracker (this);
			}
		}
	}
}
