using UnityEngine;
using System.Collections.Generic;

// The game's hub: ticks the player and effect controllers and the hooked action chains every frame,
// raises the game reset, keeps the game state and the references that the other scripts look up.
public class Manager : MonoBehaviour
{
	public delegate void ResetGameHandler ();

	public static event ResetGameHandler eResetGame = delegate {};

	public static Logger logger = new Logger ();
	public static List<CtrlBase> playerControllers = new List<CtrlBase> ();
	public static List<CtrlBase> effectControllers = new List<CtrlBase> ();
	private static List<CtrlFinite> triggerControllers = new List<CtrlFinite> ();

	public static Settings settings;
	public static SceneLoader sceneLoader;
	public static CtrlPlayerCam ctrlPlayerCam;
	public static UIController uiController;
	public static Inventory inventory;
	public static Player player;
	public static GUICamera guiCamera;
	public static SaveGameData saveGameData;

	private static Gamestate _state = Gamestate.INGAME;
	public static Gamestate previousState = Gamestate.INGAME;

	public static Gamestate state {
		get { return _state; }
		set {
			previousState = _state;
			_state = value;
		}
	}

	// a new scene starts with empty lists
	public void Awake ()
	{
		playerControllers = new List<CtrlBase> ();
		effectControllers = new List<CtrlBase> ();
		triggerControllers = new List<CtrlFinite> ();
		eResetGame = delegate {};
		_state = previousState = Gamestate.INGAME;
	}

	public void Update ()
	{
		foreach (CtrlFinite chain in triggerControllers.ToArray ()) {
			chain.tick ();
			if (!chain.isTicking) {
				triggerControllers.Remove (chain);
			}
		}
		foreach (CtrlBase ctrl in playerControllers.ToArray ()) {
			ctrl.tick ();
		}
		foreach (CtrlBase ctrl in effectControllers.ToArray ()) {
			ctrl.tick ();
		}
	}

	// starts the chain fresh; it is ticked every frame until it finishes
	public static void hookTriggerController (CtrlFinite chain)
	{
		chain.startFresh ();
		if (!triggerControllers.Contains (chain)) {
			triggerControllers.Add (chain);
		}
	}

	public static void unhookFiniteController (CtrlFinite chain)
	{
		chain.isTicking = false;
		triggerControllers.Remove (chain);
	}

	public static void resetGame ()
	{
		logger.info ("Game reset.");
		eResetGame ();
	}
}
