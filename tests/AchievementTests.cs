/*
 * Checks the achievement logic against a scripted Steam stats interface, through the example scene
 * and Engine frames. Each test sets Steam's state before the first frame, drives interactions or
 * trackers, then reads Steam's achievement flags, its stats and the Engine log. Helpers keep the
 * call order a test needs: scene, Steam state, first frame, then the controller.
 */
using System;
using System.Linq;
using ManagedSteam;
using ManagedSteam.SteamTypes;
using UnityEngine;
using Xunit;

public class AchievementTests : SceneTest
{
	private Stats steam;
	private AchievementController controller;

	// the example's game; before gets Steam's stats as they stand when the game starts
	private void start (Action<Stats> before = null)
	{
		Scenes.game ();
		// The cast reaches answerGameID and answerResult, which shape the answer to the game's
		// stats request.
		steam = (Stats)Steamworks.SteamInterface.Stats;
		// This runs before the first frame, so the game reads these values when its components
		// start.
		if (before != null) {
			before (steam);
		}
		// This first frame runs Start, where the controller and trackers read the stats.
		Engine.frame ();
		controller = AchievementController.getInstance ();
	}

	private bool achieved (string name)
	{
		bool done;
		steam.GetAchievement (name, out done);
		return done;
	}

	// the object's chain runs, as when the player interacts with it
	private static void interact (string name)
	{
		// Hooking the object's chain into Manager does nothing until the next frame runs it.
		Manager.hookTriggerController (find<InteractionObject> (name).interaction);
		Engine.frame ();
	}

	// the playthrough began that many seconds ago, as a loaded savegame says
	private static void startedAgo (int seconds)
	{
		SaveData data = new SaveData ();
		// startTime counts seconds from 2000-01-01 in local time, so subtracting seconds moves the
		// start that far back.
		data.addData ("startTime", (int)(DateTime.Now - new DateTime (2000, 1, 1)).TotalSeconds - seconds);
		PlaythroughTracker.getInstance ().setLoadedData (data);
	}

	private static AchievementTracker tracker (string achievement, int key)
	{
		// Each tracker gets its own object. It is woken on AddComponent, and the frame runs its
		// Start.
		AchievementTracker t = new GameObject ("Tracker" + key).AddComponent<AchievementTracker> ();
		t.achievementName = achievement;
		t.key = key;
		Engine.frame ();
		return t;
	}

	[Fact]
	public void startReadsTheAchievementsFromSteam ()
	{
		start (s => {
			s.SetAchievement ("01_tutorial");
			s.SetStat ("11_proteins_unlocked", 5);
			s.SetStat ("20_zusatzstoffe", 5);
		});
		Assert.True (controller.achievementTutorial.isDone ());
		Assert.False (controller.achievementSpiderlair.isDone ());
		// The 11_proteins_unlocked bitmask of 5 is 1 + 4, so keys 0 and 2 count as unlocked and
		// key 1 does not.
		Assert.True (controller.achievementHakunaMatata.isUnlocked (2));
		Assert.False (controller.achievementHakunaMatata.isUnlocked (1));
		Assert.True (controller.achievementNoAdditives.isDone ());
		Assert.True (find<AchievementTracker> ("Protein").isUnlocked ());
		// Reading saved stats at start is expected to log no "Tracer changed".
		Assert.False (logged ("Tracer changed"));
	}

	[Fact]
	public void withoutSteamTheGameGoesOn ()
	{
		// The scene is built by hand without Scenes.game, so no Steam interface is set up.
		GameObject manager = new GameObject ("Manager");
		manager.AddComponent<Manager> ();
		manager.AddComponent<AchievementController> ();
		Manager.hookTriggerController (manager.AddComponent<UnlockAchievementBasic> ());
		Engine.frame ();
		// Two frames, one for Start and one for the hooked chain, as start() and interact() take.
		Engine.frame ();
		Assert.True (logged ("SteamInterface not started."));
		Assert.True (AchievementController.getInstance ().achievementTutorial.isDone ());
		Assert.False (logged ("ERROR"));
	}

	[Fact]
	public void basicAchievementsAreSetAndStored ()
	{
		start ();
		// objects[i] is expected to set names[i].
		string[] objects = { "TutorialSign", "SpiderWeb", "BugCity", "SecretLab", "Rocket" };
		string[] names = { "01_tutorial", "02_fliegenfluesterer", "03_downtown", "04_secretlab", "05_spielfertig" };
		for (int i = 0; i < 5; i++) {
			interact (objects [i]);
			Assert.True (achieved (names [i]));
			Assert.True (logged ("Achievement done and Save request sent to Steam: " + names [i]));
		}
		// Each of the five interactions stores the stats exactly once.
		Assert.Equal (5, Engine.log.Count (l => l == "[Steam] StoreStats"));
	}

	[Fact]
	public void trackersSetBitsAndTheAchievementOnceAllAreUnlocked ()
	{
		start ();
		interact ("Protein");
		// The first tracker sets bit 0, so the stat is 1 and progress reads 1/5.
		Assert.Equal (1, steam.GetStatInt ("11_proteins_unlocked").IntValue);
		Assert.True (logged ("IndicateAchievementProgress 11_proteins 1/5"));
		Assert.False (achieved ("11_proteins"));
		for (int key = 1; key < 5; key++) {
			tracker ("11_proteins", key).unlock ();
		}
		// Keys 0 to 4 give 1 + 2 + 4 + 8 + 16 = 31, and only the full mask sets the achievement.
		Assert.Equal (31, steam.GetStatInt ("11_proteins_unlocked").IntValue);
		Assert.True (achieved ("11_proteins"));
	}

	[Fact]
	public void progressIsIndicatedOnlyWhenTheBitmaskChangesAndUnknownKeysAreIgnored ()
	{
		start ();
		// Key 9 is outside the achievement's keys. It sets no bit and shows no progress.
		AchievementTracker unknown = tracker ("13_trampel", 9);
		unknown.unlock ();
		Assert.False (controller.achievementBullInAShop.isUnlocked (9));
		Assert.False (logged ("IndicateAchievementProgress 13_trampel"));
		tracker ("13_trampel", 2).unlock ();
		// Key 2 is 1 << 2 = 4.
		Assert.Equal (4, steam.GetStatInt ("13_trampel_unlocked").IntValue);
		// Calling changed again with the same bitmask must not log a second progress line.
		controller.achievementBullInAShop.changed ();
		Assert.Equal (1, Engine.log.Count (l => l.Contains ("IndicateAchievementProgress 13_trampel")));
	}

	[Fact]
	public void endOfGameAchievements ()
	{
		start ();
		interact ("OldTV");
		Assert.True (achieved ("09_retro"));
		interact ("Credits");
		Assert.False (achieved ("06_nochmalspielen"));
		// Speedrun and the second playthrough depend on the loaded start time, so Credits alone
		// sets nothing here.
		startedAgo (1000);
		interact ("Clock");
		Assert.True (achieved ("07_speedrun"));
		interact ("Credits");
		Assert.True (achieved ("06_nochmalspielen"));
	}

	[Fact]
	public void endOfGameAchievementsStayOpenOutsideTheirRules ()
	{
		start ();
		// A start 1082 seconds back misses the speedrun rule and 1078 meets it, so its limit lies
		// between the two.
		startedAgo (1082);
		interact ("Clock");
		Assert.False (achieved ("07_speedrun"));
		startedAgo (1078);
		interact ("Clock");
		Assert.True (achieved ("07_speedrun"));
		PlaythroughTracker.getInstance ().getSaveObject ();
		interact ("OldTV");
		Assert.False (achieved ("09_retro"));
		interact ("Credits");
		interact ("Credits");
		Assert.False (achieved ("06_nochmalspielen"));
	}

	[Fact]
	public void statsAnswersForAnotherGameOrFailedAreNotRead ()
	{
		start (s => {
			// An answer for another game id is dropped without logging a failure. Only a failed
			// result logs one.
			s.answerGameID = 99;
			s.SetAchievement ("01_tutorial");
		});
		Assert.False (controller.achievementTutorial.isDone ());
		Assert.False (logged ("Failed to download stats."));
		Engine.reset ();
		start (s => s.answerResult = Result.Fail);
		interact ("TutorialSign");
		Assert.True (logged ("Failed to download stats."));
		Assert.False (achieved ("01_tutorial"));
	}

	[Fact]
	public void theBossIsSetOnceWhenAllOthersAreDone ()
	{
		start (s => {
			// Every other achievement is already set, with full counters and bitmasks. The only
			// thing left is 23_candles.
			foreach (string name in new[] { "01_tutorial", "02_fliegenfluesterer", "03_downtown", "04_secretlab", "05_spielfertig", "06_nochmalspielen", "07_speedrun", "08_alcatraz", "09_retro", "19_hochstapler" }) {
				s.SetAchievement (name);
			}
			s.SetStat ("14_fussgaenger", 5000);
			s.SetStat ("20_zusatzstoffe", 5);
			s.SetStat ("21_ehrlichehaut", 5);
			s.SetStat ("22_sauberkeitsfimmel", 3);
			s.SetStat ("11_proteins_unlocked", 31);
			s.SetStat ("13_trampel_unlocked", 15);
		});
		Assert.False (achieved ("10_boss"));
		// Keys 0 to 2 complete the candles' mask, 1 + 2 + 4 = 7, which leaves only the boss.
		tracker ("23_candles", 0).unlock ();
		tracker ("23_candles", 1).unlock ();
		tracker ("23_candles", 2).unlock ();
		Assert.True (achieved ("10_boss"));
		// A later change must not set 10_boss a second time.
		controller.achievementWalker.increase ();
		Assert.Equal (1, Engine.log.Count (l => l == "[Steam] SetAchievement 10_boss"));
	}

	[Fact]
	public void resetsClearSteamOrStoreTheStatsAndSetUpAgain ()
	{
		start ();
		interact ("TutorialSign");
		Manager.resetGame ();
		// One store comes from TutorialSign and one from resetGame, which keeps the achievement
		// set.
		Assert.Equal (2, Engine.log.Count (l => l == "[Steam] StoreStats"));
		Assert.True (controller.achievementTutorial.isDone ());
		// ResetAllAchievements clears Steam and the controller's state alike.
		controller.ResetAllAchievements ();
		Assert.False (achieved ("01_tutorial"));
		Assert.False (controller.achievementTutorial.isDone ());
	}

	[Fact]
	public void theProgressRecordMarksPlaythroughsAndGoesIntoTheSavegame ()
	{
		start ();
		Achievements record = Achievements.getInstance ();
		record.newGame ();
		// The second gameFinished after a single newGame does not count as a second playthrough.
		record.gameFinished ();
		record.gameFinished ();
		Assert.True (record.getGameDone () && record.getSuperRetroDone () && record.getSpeedrunDone ());
		Assert.False (record.getSecoundPlayThroughDone ());
		record.theRockStarted ();
		record.theRockFinished ();
		Assert.True (record.getAlcatrazDone ());
		record.setWormsDone (true);
		// This snapshot is taken before the second playthrough, so loading it later clears that
		// flag again.
		SaveData saved = record.getSaveObject ();
		record.newGame ();
		record.gameFinished ();
		Assert.True (record.getSecoundPlayThroughDone ());
		record.setWormsDone (false);
		record.setLoadedData (saved);
		Assert.False (record.getSecoundPlayThroughDone ());
		Assert.True (record.getAlcatrazDone () && record.getWormsDone ());
		saved.addData ("speedDone", false);
		// This record counts speed time in UTC seconds since 1970, while startedAgo uses local
		// seconds since 2000. A start 4000 seconds back misses the speedrun.
		saved.addData ("speedStartTime", (DateTime.UtcNow - new DateTime (1970, 1, 1)).TotalSeconds - 4000);
		record.setLoadedData (saved);
		record.setSuperRetroDone (false);
		record.gameFinished ();
		Assert.False (record.getSpeedrunDone () || record.getSuperRetroDone ());
	}
}
