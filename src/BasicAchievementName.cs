/// <summary>
/// Names the five basic achievements; Scenes gives one to each basic unlock object.
/// </summary>
public enum BasicAchievementName
{
	achvm_tutorial,
	achvm_spiderlair,
	achvm_bugcity,
	achvm_secretlab,
	achvm_rocketroom
}
