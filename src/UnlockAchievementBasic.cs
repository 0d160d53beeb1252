/// <summary>
/// A finite control step that, when started, triggers the achievement on AchievementController's
/// instance that matches achivementName, logging an error through Manager.logger for any other
/// value. It then calls finish, so the step ends immediately. ticked does nothing, because all the
/// work happens in started.
/// </summary>
public class UnlockAchievementBasic : CtrlFinite
{
	public BasicAchievementName achivementName;
	
	public UnlockAchievementBasic ()
	{
		
	}

	public override void started ()
	{
		switch (achivementName) {
		case BasicAchievementName.achvm_tutorial:
			AchievementController.getInstance().achievementTutorial.doAchievement();
			break;
		case BasicAchievementName.achvm_spiderlair:
			AchievementController.getInstance().achievementSpiderlair.doAchievement();
			break;
		case BasicAchievementName.achvm_bugcity:
			AchievementController.getInstance().achievementBugcity.doAchievement();
			break;
		case BasicAchievementName.achvm_secretlab:
			AchievementController.getInstance().achievementSecretlab.doAchievement();
			break;
		case BasicAchievementName.achvm_rocketroom:
			AchievementController.getInstance().achievementRocketroom.doAchievement();
			break;
		default:
			Manager.logger.error("There is no achievement with the name " + achivementName.ToString(), this);
			break;
		}
		finish ();
	}

	public override void ticked ()
	{
	}
}
