/*
 * Checks the player's perception in the game scene: which object under the mouse becomes the
 * focus, the cursor and speech that follow from it, the highlight layer for objects in reach,
 * hotspot markers, clicks on objects and the saved input bindings. Tests point the mouse at
 * objects with mouseOn, step frames, and then read PlayerPerception fields and the engine log.
 * start has to run before mouseOn, because mouseOn measures from the player's position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	/// <summary>
	/// Set by start; the highlight test fetches it itself because it adds a child object before the
	/// first frame runs.
	/// </summary>
	private PlayerPerception perception;

	private void start ()
	{
		Scenes.game ();
		Engine.frame ();
		perception = Manager.player.GetComponent<PlayerPerception> ();
	}

	// the example's objects stand in a row at y = 1, 10 in front of the camera
	private static void mouseOn (string name)
	{
		// The object's x offset from the player, multiplied by 51.96, becomes a pixel offset from
		// x = 400 at y = 300; for example, an object 2 units right of the player puts the mouse at
		// 503.92.
		Engine.moveMouse (400 + 51.96f * (find<InteractionObject> (name).transform.position.x - Manager.player.transform.position.x), 300);
		Engine.frame ();
	}

	private static int layer (string name)
	{
		return find<InteractionObject> (name).gameObject.layer;
	}

	// the markers on show
	private static Transform[] markers ()
	{
		// Markers are matched by the "(Clone)" name that Unity gives instantiated copies.
		return Object.FindObjectsOfType<Transform> ().Where (t => t.name == "HotspotMarker(Clone)").ToArray ();
	}

	[Fact]
	public void theObjectUnderTheMouseBecomesTheFocus ()
	{
		start ();
		mouseOn ("TutorialSign");
		Assert.Equal ("TutorialSign", perception.focusInteraction.name);
		Assert.True (perception.focusInRange);
		Assert.True (logged ("[*]Look At: TutorialSign"));
		Assert.Equal (perception.focusInteraction.transform, perception.headLookController.targetTransform);
		// The USE cursor and the spoken line only show up after a few more frames.
		frames (3);
		Assert.True (logged ("Cursor: USE"));
		Assert.True (logged ("Says: A TutorialSign."));
		// y = 100 lies above the row of objects, so the focus, the look target, the cursor and the
		// speech all clear.
		Engine.moveMouse (400, 100);
		Engine.frame ();
		Assert.Null (perception.focusInteraction);
		Assert.Null (perception.headLookController.targetTransform);
		Assert.True (logged ("Cursor: NORMAL"));
		Assert.False (perception.speaker.isDisplaying ());
	}

	[Fact]
	public void theFocusMovesAndSkipsMaskedDisabledAndInventoryCoveredObjects ()
	{
		start ();
		mouseOn ("TutorialSign");
		frames (3);
		mouseOn ("BugCity");
		Assert.False (perception.focusInRange);
		frames (3);
		Assert.True (logged ("Says: Is that a BugCity?"));
		Assert.True (logged ("Cursor: OUT_OF_RANGE"));
		// Out of range, fixedLookMouseCursor turns the cursor into LOOK, and tagging the object as
		// Player turns it into PUTT_ON.
		find<InteractionObject> ("BugCity").fixedLookMouseCursor = true;
		frames (1);
		Assert.True (logged ("Cursor: LOOK"));
		find<InteractionObject> ("BugCity").tag = "Player";
		frames (1);
		Assert.True (logged ("Cursor: PUTT_ON"));
		// A mask of 1 keeps only layer 0, while the sign sits on the Highlight layer in reach, so
		// the mouse can no longer focus it.
		find<CtrlMouseLook> ("Jim").layerMask = 1;
		mouseOn ("TutorialSign");
		Assert.Null (perception.focusInteraction);
		find<InteractionObject> ("BugCity").isEnabled = false;
		mouseOn ("BugCity");
		Assert.Null (perception.focusInteraction);
		mouseOn ("SecretLab");
		Assert.Equal ("SecretLab", perception.focusInteraction.name);
		// An inventory area covering 0..800 by 0..600 lies over everything, so the focus is
		// dropped.
		Manager.inventory.screenArea = new Rect (0, 0, 800, 600);
		Engine.frame ();
		Assert.Null (perception.focusInteraction);
	}

	[Fact]
	public void objectsInReachGoWithTheirChildrenOnTheHighlightLayer ()
	{
		Scenes.game ();
		GameObject child = new GameObject ("Child");
		child.transform.parent = find<InteractionObject> ("TutorialSign").transform;
		Engine.frame ();
		perception = Manager.player.GetComponent<PlayerPerception> ();
		int highlight = LayerMask.NameToLayer ("Highlight");
		Assert.Equal (highlight, layer ("TutorialSign"));
		Assert.Equal (highlight, child.layer);
		Assert.Equal (0, layer ("BugCity"));
		// At x = 1.5, BugCity comes into reach and the sign leaves it; its child follows it back
		// to layer 0.
		Manager.player.transform.position = new Vector3 (1.5f, 0, 0);
		frames (2);
		Assert.Equal (highlight, layer ("BugCity"));
		Assert.Equal (0, layer ("TutorialSign"));
		Assert.Equal (0, child.layer);
		find<InteractionObject> ("BugCity").isEnabled = false;
		frames (2);
		Assert.Equal (0, layer ("BugCity"));
		// resetGame empties highlightNormal.
		Manager.resetGame ();
		Assert.Empty (perception.highlightNormal);
		// With spotLayer 0, moving from SpiderWeb to the sign leaves only the sign in
		// highlightNormal.
		find<CtrlInteractionDistance> ("Jim").spotLayer = 0;
		Manager.player.transform.position = new Vector3 (-0.75f, 0, 0);
		mouseOn ("SpiderWeb");
		mouseOn ("TutorialSign");
		Assert.Equal (new[] { "TutorialSign" }, perception.highlightNormal.Select (io => io.name));
	}

	[Fact]
	public void showHotspotShowsAPooledMarkerAtEachHotspot ()
	{
		start ();
		Engine.holdKey ("Space", true);
		Engine.frame ();
		Transform[] first = markers ();
		// Nine objects show markers, one of them at (-6, 1); disabling BugCity drops the count to
		// eight, and re-enabling it plus adding Extra raises it to ten.
		Assert.Equal (9, first.Length);
		Assert.Contains (first, m => m.position.x == -6 && m.position.y == 1);
		find<InteractionObject> ("BugCity").isEnabled = false;
		Engine.frame ();
		Assert.Equal (8, markers ().Length);
		find<InteractionObject> ("BugCity").isEnabled = true;
		new GameObject ("Extra").AddComponent<InteractionObject> ();
		Engine.frame ();
		Assert.Equal (10, markers ().Length);
		// Markers are pooled, so every marker from the first frame is still among the ten.
		Assert.All (first, m => Assert.Contains (m, markers ()));
		Engine.holdKey ("Space", false);
		Engine.frame ();
		Assert.Empty (markers ());
		// JoystickButton4 shows the hotspots as well.
		Engine.holdKey ("JoystickButton4", true);
		Engine.frame ();
		Assert.Equal (10, markers ().Length);
	}

	[Fact]
	public void aClickInteractsInRangeAndPlaysTheErrorOutOfRange ()
	{
		start ();
		mouseOn ("TutorialSign");
		Engine.frame (true);
		Engine.frame ();
		Assert.True (logged ("Achievement done and Save request sent to Steam: 01_tutorial"));
		mouseOn ("BugCity");
		Engine.frame (true);
		Engine.frame ();
		// Which error sequence plays depends on the object: the right one for BugCity and the left
		// one for SpiderWeb.
		Assert.True (logged ("[*]Interaction [*]Range Error, [*]Item used: [*]at Interaction: BugCity[*]"));
		Assert.True (logged ("AudioController.Play: Jim_cannotreach"));
		Assert.True (logged ("[ErrorSequenceRight LoggedSequence] Sequence played."));
		Assert.False (logged ("ErrorSequenceLeft"));
		mouseOn ("SpiderWeb");
		Engine.frame (true);
		Engine.frame ();
		Assert.True (logged ("[ErrorSequenceLeft LoggedSequence] Sequence played."));
	}

	[Fact]
	public void inputTakesTheSavedBindingsAndFiltersFollowTheController ()
	{
		// Only the hotspot binding is saved, as H; other bindings keep their defaults, as the
		// Mouse0 check shows.
		PlayerPrefs.SetString ("inputConfig", "Keyboard: Show Hotspot|H|");
		start ();
		Engine.holdKey ("H", true);
		Engine.frame ();
		Assert.Equal ("Mouse0", cInput.GetText (0, 1));
		Assert.True (perception.hotspot);
		Assert.EndsWith (", hints KeyboardHints", Scenes.status ());
		// Setting controllerEnabled switches the hint set without needing another frame.
		Manager.settings.controllerEnabled = true;
		Assert.EndsWith (", hints GamepadHints", Scenes.status ());
	}
}
