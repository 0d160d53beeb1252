// The host's scenes, built from the project's classes as the Unity editor's scenes would join them,
// and the game commands that stand for the game's menu and the player's movement.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Program calls launcher or game once after Engine.reset. gameCommand and status read
/// Manager.player and the first Light and CameraOffsetModifier found, so they need the game scene.
/// </summary>
public static class Scenes
{
	// the sequences and chains of the example scene: each logs that it played, then finishes
	public class LoggedSequence : CtrlFinite
	{
		/// <summary>
		/// finish clears isTicking, which Manager.Update checks after each tick to drop a hooked
		/// chain from its list.
		/// </summary>
		public override void started ()
		{
			// Passing this makes Logger prefix the line with the object's name and type, such as
			// "[CricketChirp LoggedSequence] ".
			Manager.logger.info ("Sequence played.", this);
			finish ();
		}
	}

	public static GameObject launcher ()
	{
		GameObject launcher = new GameObject ("Launcher");
		launcher.AddComponent<InputSetup> ();
		ObdaLorLauncher obdaLor = launcher.AddComponent<ObdaLorLauncher> ();
		// missing art: a blank placeholder skin and background
		obdaLor.guiSkin = new GUISkin ();
		obdaLor.background = new Texture2D (800, 600) { name = "background (blank placeholder)" };
		return launcher;
	}

	/// <summary>
	/// Each call makes a new GameObject, so two add calls never share one; the cameras and the lamp
	/// add further components through the returned component's gameObject.
	/// </summary>
	private static T add<T> (string name, Vector3 position) where T : Component, new()
	{
		GameObject go = new GameObject (name);
		go.transform.position = position;
		return go.AddComponent<T> ();
	}

	// the game: the managers, the cameras, the player Jim at (0, 0, 0) and a row of interaction
	// objects at y = 1 whose chains are the Unlock* actions, plus the effects and the input hints
	public static void game ()
	{
		GameObject manager = new GameObject ("Manager");
		manager.AddComponent<Manager> ();
		manager.AddComponent<Settings> ();
		manager.AddComponent<SceneLoader> ();
		manager.AddComponent<UIController> ();
		// GUI space has y down, so this is the bottom 60 pixels of an 800x600 screen: a mouse at
		// screen y 30 becomes GUI y 570 and is over the inventory.
		manager.AddComponent<Inventory> ().screenArea = new Rect (0, 540, 800, 60);
		manager.AddComponent<Steamworks> ();
		manager.AddComponent<AchievementController> ();
		PlaythroughTracker playthrough = manager.AddComponent<PlaythroughTracker> ();
		// These guids are the unique ids that setSaveObjectData gets below; a savegame keeps each
		// object's data under its id.
		playthrough.guid = "playthrough";
		Achievements achievements = manager.AddComponent<Achievements> ();
		achievements.guid = "achievements";
		manager.AddComponent<InputSetup> ();
		SaveGameData saveGameData = manager.AddComponent<SaveGameData> ();
		SaveObjectIndexer indexer = manager.AddComponent<SaveObjectIndexer> ();
		indexer.indexerName = "main_indexer";

		// Jim stays at the origin, so (0, 1, -10) is exactly where CtrlPlayerCam's tick puts the
		// camera with its default offset.
		CtrlPlayerCam playerCam = add<CtrlPlayerCam> ("Main Camera", new Vector3 (0, 1, -10));
		playerCam.tag = "MainCamera";
		playerCam.gameObject.AddComponent<Camera> ();
		saveGameData.menuScreenshotCam = add<Camera> ("Menu Camera", new Vector3 (0, 5, -20));

		// status counts only objects named HotspotMarker(Clone), Unity's name for an Instantiate
		// copy, so this original parked at y = -100 is never counted.
		GameObject marker = new GameObject ("HotspotMarker");
		marker.transform.position = new Vector3 (0, -100, 0);

		GameObject jim = new GameObject ("Jim");
		jim.tag = "Player";
		jim.AddComponent<SphereCollider> ();
		jim.AddComponent<Player> ();
		PlayerPerception perception = jim.AddComponent<PlayerPerception> ();
		perception.speaker = jim.AddComponent<Speaker> ();
		perception.headLookController = jim.AddComponent<HeadLookController> ();
		perception.hotspotHighlight = marker;
		SaveTransfomData jimSave = jim.AddComponent<SaveTransfomData> ();
		jimSave.guid = "player";
		// ~0 sets every bit of the mask, so every layer is included.
		jim.AddComponent<CtrlMouseLook> ().layerMask = ~0;
		jim.AddComponent<CtrlInteractionDistance> ().spotLayer = ~0;
		jim.AddComponent<CtrlNormalHighlight> ();
		jim.AddComponent<CtrlFocusHighlight> ();
		jim.AddComponent<CtrlShowHotspot> ();
		jim.AddComponent<CtrlHotspotHighlight> ();
		CtrlPlayerInteract interact = jim.AddComponent<CtrlPlayerInteract> ();
		interact.errorRangeSequenceLeft = add<LoggedSequence> ("ErrorSequenceLeft", Vector3.zero);
		interact.errorRangeSequenceRight = add<LoggedSequence> ("ErrorSequenceRight", Vector3.zero);

		string[] names = { "Clock", "OldTV", "Credits", "SpiderWeb", "TutorialSign", "BugCity", "SecretLab", "Rocket", "Protein" };
		BasicAchievementName[] basics = { BasicAchievementName.achvm_spiderlair, BasicAchievementName.achvm_tutorial, BasicAchievementName.achvm_bugcity, BasicAchievementName.achvm_secretlab, BasicAchievementName.achvm_rocketroom };
		for (int i = 0; i < names.Length; i++) {
			// x = -6 + 1.5 i puts Clock at -6 and Protein at 6, each 1.5 from the next, the same
			// as its touchRange.
			InteractionObject io = add<InteractionObject> (names [i], new Vector3 (-6 + 1.5f * i, 1, 0));
			io.gameObject.AddComponent<SphereCollider> ();
			io.touchRange = 1.5f;
			io.lookAtBubble = new Bubble { text = "A " + names [i] + "." };
			io.lookAtFarBubble = new Bubble { text = "Is that a " + names [i] + "?" };
			if (i == 0) {
				io.interaction = io.gameObject.AddComponent<UnlockSpeedRun> ();
			} else if (i == 1) {
				io.interaction = io.gameObject.AddComponent<UnlockRetro> ();
			} else if (i == 2) {
				io.interaction = io.gameObject.AddComponent<Unlock2ndPlay> ();
			} else if (i < 8) {
				UnlockAchievementBasic unlock = io.gameObject.AddComponent<UnlockAchievementBasic> ();
				unlock.achivementName = basics [i - 3];
				io.interaction = unlock;
			} else {
				// In Start the tracker joins one of AchievementController's three tracker
				// achievements only if its name is exactly this; key stays 0.
				AchievementTracker tracker = io.gameObject.AddComponent<AchievementTracker> ();
				tracker.achievementName = "11_proteins";
				io.interaction = io.gameObject.AddComponent<UnlockAchievementTracker> ();
				((UnlockAchievementTracker)io.interaction).tracker = tracker;
			}
		}

		indexer.setSaveObjectData (new List<SaveObject> {
			new SaveObject { objectReference = jimSave, uniqueId = jimSave.guid },
			new SaveObject { objectReference = achievements, uniqueId = achievements.guid },
			new SaveObject { objectReference = playthrough, uniqueId = playthrough.guid }
		});

		// status reads FindObjectsOfType<Light>()[0], which is this lamp because the scene has no
		// other Light.
		Light lamp = add<Light> ("Lamp", new Vector3 (0, 4, 2));
		lamp.gameObject.AddComponent<CtrlPulsingLight> ()._light = lamp;
		add<HighlightRotator> ("Arrow", new Vector3 (0, 3, 0));
		CtrlActionChainTimed ambience = add<CtrlActionChainTimed> ("Ambience", Vector3.zero);
		ambience.actionChain = add<LoggedSequence> ("CricketChirp", Vector3.zero);
		// enter and leave take the first CameraOffsetModifier found, which is this one as it is
		// the only one.
		CameraOffsetModifier zone = add<CameraOffsetModifier> ("CameraZone", new Vector3 (-4, 0, 0));
		zone.targetOffset = new Vector3 (0, 3, -6);
		zone.targetAngle = 20;
		add<InputActiveFilter> ("KeyboardHints", Vector3.zero);
		add<InputActiveFilter> ("GamepadHints", Vector3.zero).activeOnGamepadInput = true;
	}

	public static float number (string word)
	{
		// Invariant culture makes "1.5" parse the same under any system locale; a word that is not
		// a number throws FormatException out of the command loop.
		return float.Parse (word, System.Globalization.CultureInfo.InvariantCulture);
	}

	// the game's menu, the player's movement and the host's trigger messages; false for an unknown command
	public static bool gameCommand (string[] words)
	{
		// Without a second word the save, autosave and load commands use "slot0".
		string slot = words.Length > 1 ? words [1] : "slot0";
		switch (words [0]) {
		case "player":
			Manager.player.transform.position = new Vector3 (number (words [1]), number (words [2]), number (words [3]));
			break;
		case "enter":
		case "leave":
			// Hands Jim's collider to the zone's GameObject, as entering or leaving a physics
			// trigger would.
			GameObject.FindObjectsOfType<CameraOffsetModifier> () [0].gameObject.SendMessage (words [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Manager.player.GetComponent<Collider> ());
			break;
		case "save":
		case "autosave":
			Manager.saveGameData.saveGame (slot, words [0] == "autosave");
			break;
		case "load":
			Manager.saveGameData.loadGame (slot, () => Manager.logger.info ("Loaded: " + slot));
			break;
		case "slots":
			SaveFile[] files = Manager.saveGameData.getSavedGames ();
			for (int i = 0; i < files.Length; i++) {
				Console.WriteLine ("slot" + i + ": " + (files [i].used ? files [i].time + ", image " + files [i].image.width + "x" + files [i].image.height : "empty"));
			}
			break;
		case "newgame":
			// resetGame goes first: it raises eResetGame, which PlaythroughTracker subscribes to
			// in Start to take a new start time, before Achievements hears of the new game.
			Manager.resetGame ();
			Achievements.getInstance ().newGame ();
			break;
		case "gamefinished":
			Achievements.getInstance ().gameFinished ();
			break;
		case "rockstarted":
			Achievements.getInstance ().theRockStarted ();
			break;
		case "rockfinished":
			Achievements.getInstance ().theRockFinished ();
			break;
		case "record":
			Achievements record = Achievements.getInstance ();
			Console.WriteLine ("game done " + record.getGameDone () + ", second playthrough " + record.getSecoundPlayThroughDone () + ", retro " + record.getSuperRetroDone ()
				+ ", speed run " + record.getSpeedrunDone () + ", alcatraz " + record.getAlcatrazDone ());
			break;
		case "reset":
			Manager.resetGame ();
			break;
		case "resetachievements":
			AchievementController.getInstance ().ResetAllAchievements ();
			break;
		case "gamepad":
			// Any word but "on" turns the gamepad off; with no second word this throws
			// IndexOutOfRangeException.
			Manager.settings.controllerEnabled = words [1] == "on";
			break;
		default:
			return false;
		}
		return true;
	}

	// one line on what the frame changed in the game
	public static string status ()
	{
		PlayerPerception perception = Manager.player.GetComponent<PlayerPerception> ();
		// NameToLayer gives -1 for a layer name that does not exist, and then no object is listed
		// as highlighted.
		int highlight = LayerMask.NameToLayer ("Highlight");
		// Focus reads like "Clock (in range)", and the lamp's intensity prints with two decimals,
		// such as 1.25.
		return "player " + Manager.player.transform.position + ", camera " + Manager.ctrlPlayerCam.transform.position + " angle " + Manager.ctrlPlayerCam.angle
			+ ", focus " + (perception.focusInteraction == null ? "none" : perception.focusInteraction.name + (perception.focusInRange ? " (in range)" : " (out of range)"))
			+ ", highlighted [" + string.Join (", ", GameObject.FindObjectsOfType<InteractionObject> ().Where (io => io.gameObject.layer == highlight).Select (io => io.name)) + "]"
			+ ", hotspot markers " + GameObject.FindObjectsOfType<Transform> ().Count (t => t.name == "HotspotMarker(Clone)")
			+ ", lamp " + GameObject.FindObjectsOfType<Light> () [0].intensity.ToString ("0.00")
			+ ", hints " + string.Join (", ", GameObject.FindObjectsOfType<InputActiveFilter> ().Select (f => f.name));
	}
}
