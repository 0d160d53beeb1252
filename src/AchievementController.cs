/*
 * Keeps one component that owns the achievement objects, loads their progress from Steam stats and
 * writes it back when one changes. Start builds the list and asks Steam for stats. Once
 * UserStatsReceived arrives with an OK result, _stats is set and each achievement is reloaded from
 * it. Every eChanged is routed to statsToSteam. Until stats arrive, _stats stays null and no data
 * moves in either direction.
 */
using UnityEngine;
using System.Collections.Generic;
using ManagedSteam.CallbackStructures;
using ManagedSteam.SteamTypes;
using ManagedSteam;

public class AchievementController : MonoBehaviour
{
	// Singelton
	private static AchievementController _instance = null;
	
	// Achievements
	public AchievementBasic achievementTutorial = new AchievementBasic ("01_tutorial");
	public AchievementBasic achievementSpiderlair = new AchievementBasic ("02_fliegenfluesterer");
	public AchievementBasic achievementBugcity = new AchievementBasic ("03_downtown");
	public AchievementBasic achievementSecretlab = new AchievementBasic ("04_secretlab");
	public AchievementBasic achievementRocketroom = new AchievementBasic ("05_spielfertig");
	public AchievementBasic achievementAlcatraz = new AchievementBasic ("08_alcatraz");
	
	public Achievement2ndPlay achievement2ndPlay = new Achievement2ndPlay ("06_nochmalspielen");
	public AchievementSpeedrun achievementSpeedRun = new AchievementSpeedrun ("07_speedrun");
	public AchievementRetro achievementRetro = new AchievementRetro ("09_retro");
	
	public AchievementCounter achievementWalker = new AchievementCounter ("14_fussgaenger", 5000, 500);
	
	public AchievementBasic achievementLikeABoss = new AchievementBasic ("10_boss");
	
	public TrackerAchievement achievementHakunaMatata = new AchievementHakunaMatata ("11_proteins");
	public TrackerAchievement achievementBullInAShop = new AchievementBullInAShop ("13_trampel");
	public TrackerAchievement achievementBirthdayCandle = new AchievementBirthdayCandle ("23_candles");
	
	public AchievementBasic achievementPileEmUp = new AchievementBasic ("19_hochstapler");
	public AchievementCounter achievementNoAdditives = new AchievementCounter ("20_zusatzstoffe", 5, 0);
	public AchievementCounter achievementHonestSoul = new AchievementCounter ("21_ehrlichehaut", 5, 0);
	public AchievementCounter achievementCleaningBug = new AchievementCounter ("22_sauberkeitsfimmel", 3, 0);
	
	// UserStats related
	private bool achievementsSetFromSteam = false;
	/// <summary>
	/// checkBossAchievement counts over this list, so achievementLikeABoss has to be in it.
	/// </summary>
	private List<Achievement> _achievements = new List<Achievement>();
	/// <summary>
	/// Stays null until Steam reports an OK stats result for this app, and every transfer checks it
	/// first.
	/// </summary>
	private IStats _stats = null;
		
	/// <summary>
	/// Creates a new GameObject with this component when none exists; Start also assigns _instance,
	/// so a scene-placed component takes over once it starts.
	/// </summary>
	public static AchievementController getInstance ()
	{
		if (_instance == null) {
			GameObject achievController = new GameObject ("AchievementController");
			_instance = achievController.AddComponent<AchievementController> ();
		}
		return _instance;
	}
	
	public void OnApplicationQuit ()
	{
		_instance = null;
	}
	
	public void Start ()
	{
		_instance = this;
		
		// The list must exist before stats can arrive, because the stats callback runs
		// presetAchievements over it.
		setupAchievements ();
		connectToSteam ();
		
		// Removing before adding keeps repeated Start calls from subscribing twice; the same
		// pattern is used for the Steam events and eChanged.
		Manager.eResetGame -= gameReset;
		Manager.eResetGame += gameReset;
	}
	
	public void ResetAllAchievements ()
	{
		// Does nothing without stats. After the Steam reset, the achievements are reloaded, and
		// clearing the flag lets the next stats callback reload them again.
		if (_stats != null) {
			_stats.ResetAllStats (true);
			setupAchievements ();
			achievementsSetFromSteam = false;
		}
	}
	
	private void connectToSteam ()
	{
		// Without Steam, _stats stays null and achievements only change locally.
		if (Steamworks.SteamInterface == null) {
			Manager.logger.info ("SteamInterface not started.", this);
			return;
		}
		
		IStats steamStats = Steamworks.SteamInterface.Stats;
		
		steamStats.UserStatsReceived -= UserStatsReceived;
		steamStats.UserStatsReceived += UserStatsReceived;
	
		steamStats.UserStatsStored -= UserStatsStored;
		steamStats.UserStatsStored += UserStatsStored;
	
		// The answer arrives later through UserStatsReceived.
		steamStats.RequestCurrentStats ();
	}
	
	private void UserStatsReceived (UserStatsReceived value)
	{
		if (value.GameID == Steamworks.SteamInterface.AppID) {
			if (value.Result != Result.OK) {
				Debug.LogError ("Failed to download stats.");
				return;
			}
			
			_stats = Steamworks.SteamInterface.Stats;
			
			// Achievements are reloaded only on the first successful callback after a setup or
			// reset; later callbacks only recheck the boss achievement.
			if (!achievementsSetFromSteam) {
				achievementsSetFromSteam = true;
				presetAchievements ();
			}
			
			checkBossAchievement ();
		}
	}
	
	private void UserStatsStored (UserStatsStored value)
	{
	}
	
	/// <summary>
	/// Rebuilds the list from the same field objects, so progress they hold is not cleared here.
	/// </summary>
	private void setupAchievements ()
	{
		// Setup list
		_achievements = new List<Achievement> ();
		_achievements.Add (achievementTutorial);
		_achievements.Add (achievementSpiderlair);
		_achievements.Add (achievementBugcity);
		_achievements.Add (achievementSecretlab);
		_achievements.Add (achievementRocketroom);
		_achievements.Add (achievementWalker);
		_achievements.Add (achievement2ndPlay);
		_achievements.Add (achievementSpeedRun);
		_achievements.Add (achievementRetro);
		_achievements.Add (achievementNoAdditives);
		_achievements.Add (achievementHonestSoul);
		_achievements.Add (achievementCleaningBug);
		_achievements.Add (achievementPileEmUp);
		_achievements.Add (achievementAlcatraz);
		
		_achievements.Add (achievementLikeABoss);
		_achievements.Add (achievementHakunaMatata);
		_achievements.Add (achievementBullInAShop);
		_achievements.Add (achievementBirthdayCandle);
		
		presetAchievements ();
	}
	
	private void presetAchievements ()
	{
		// Setup achievement events	
		for (int i = 0; i < _achievements.Count; i++) {
			_achievements [i].eChanged -= statsToSteam;
			_achievements [i].eChanged += statsToSteam;
			statsToAchievement (_achievements [i]);
		}
	}
	
	/// <summary>
	/// Pending stats are stored before the rebuild, and clearing the flag makes the next received
	/// stats rerun presetAchievements.
	/// </summary>
	private void gameReset ()
	{
		if (_stats != null) {
			_stats.StoreStats ();
		}
		setupAchievements ();
		achievementsSetFromSteam = false;
	}
	
	public void statsToAchievement (Achievement achievement)
	{
		if (_stats != null) {
			achievement.setFromSteam (_stats);
		} else {
		}
	}
	
	/// <summary>
	/// Values are written on every change but stored only when the achievement is done.
	/// </summary>
	public void statsToSteam (Achievement achievement)
	{
		if (_stats != null) {
			achievement.saveToSteam (_stats);
			
			// Achievement done
			if (achievement.isDone ()) {
				_stats.SetAchievement (achievement.getName ());
				_stats.StoreStats ();
				
				// The achievement that just completed may have been the last one missing.
				checkBossAchievement ();
				
				Manager.logger.info ("Achievement done and Save request sent to Steam: " + achievement.getName (), this);
			}
		} else {
		}
	}
	
	private void checkBossAchievement ()
	{
		Manager.logger.info ("Checking Boss Achievement:");
		int countdone = 0;
		for (int i = 0; i < _achievements.Count; i++) {
			if (_achievements [i].isDone ()) {
				Manager.logger.info (_achievements [i].getName () + " is done!");
				countdone++;
			} else {
				Manager.logger.info (_achievements [i].getName () + " is not done!");
			}
		}
		
		// Example: with 18 entries and achievementLikeABoss not done, 17 done gives 17 == 18 - 1,
		// so every other entry is done.
		if (countdone == _achievements.Count - 1 && !achievementLikeABoss.isDone ()) {
			achievementLikeABoss.doAchievement ();
		}
	}
}
