/*
 * Drives the effect and camera components one by one on hand-built objects, plus the example scene
 * where a player and camera are needed. Engine frames advance time, and the tests read the Engine
 * log, light intensities, transforms, material shaders and colours. Objects are woken when their
 * components are added, so fields that Awake reads must be set while the object is inactive.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : SceneTest
{
	/// <summary>
	/// Each component gets its own active object, so it is woken as soon as it is added.
	/// </summary>
	private static T add<T> (string name) where T : Component, new()
	{
		return new GameObject (name).AddComponent<T> ();
	}

	/// <summary>
	/// Counts the lines the named LoggedSequence logs each time it is played.
	/// </summary>
	private static int played (string chain)
	{
		return Engine.log.Count (l => l == "[" + chain + " LoggedSequence] Sequence played.");
	}

	// a timed chain whose fields are set before it wakes, as a scene sets them
	private static CtrlActionChainTimed timed (bool enabledAtStart, bool repeat)
	{
		GameObject go = new GameObject ("Timed");
		// On an inactive object, AddComponent parks the component asleep. The fields set next are
		// then in place when SetActive(true) wakes it.
		go.SetActive (false);
		CtrlActionChainTimed timed = go.AddComponent<CtrlActionChainTimed> ();
		timed.enabledAtStart = enabledAtStart;
		timed.repeat = repeat;
		// Min and max are equal, so every wait is exactly 0.25 seconds.
		timed.waittimeMin = timed.waittimeMax = 0.25f;
		timed.actionChain = add<Scenes.LoggedSequence> ("Chain");
		go.SetActive (true);
		return timed;
	}

	[Fact]
	public void aTimedChainIsHookedAfterEachWait ()
	{
		add<Manager> ("Manager");
		timed (true, true);
		// Four frames are expected to bring the first play, and three more the second.
		frames (4);
		Assert.Equal (1, played ("Chain"));
		frames (3);
		Assert.Equal (2, played ("Chain"));
	}

	[Fact]
	public void aOneShotOrDisabledChainIsHookedAtMostOnceAndUnhookedWhenStopped ()
	{
		add<Manager> ("Manager");
		CtrlActionChainTimed once = timed (true, false);
		frames (10);
		Assert.Equal (1, played ("Chain"));
		Assert.False (once.isTicking);
		// reset clears the log as well, so the counts below start from zero.
		Engine.reset ();
		add<Manager> ("Manager");
		timed (false, true);
		frames (10);
		Assert.Equal (0, played ("Chain"));
		// This chain reuses the name "Chain", so the zero count covers both timed chains.
		CtrlActionChainTimed stopped = timed (true, true);
		stopped.unhookChainWhenStopped = true;
		frames (3);
		// Stopping within the first three frames, before the first play, unhooks the chain at
		// once.
		stopped.isTicking = false;
		Assert.False (stopped.actionChain.isTicking);
		frames (5);
		Assert.Equal (0, played ("Chain"));
	}

	[Fact]
	public void aPulsingLightFollowsTheSineOrFlickersWithinItsBounds ()
	{
		add<Manager> ("Manager");
		Light lamp = add<Light> ("Lamp");
		CtrlPulsingLight pulse = add<CtrlPulsingLight> ("Pulse");
		pulse._light = lamp;
		frames (3);
		// After three frames the intensity is 0.5 + 0.5 * sin(4t), compared to four decimals.
		Assert.Equal (0.5f + (float)Math.Sin (Time.time * 4) * 0.5f, lamp.intensity, 4);
		pulse.flicker = true;
		float[] seen = Enumerable.Range (0, 40).Select (i => {
			Engine.frame ();
			return lamp.intensity;
		}).ToArray ();
		// While flickering, every one of 40 frames stays within 0.5 to 1, and there are more than
		// two distinct values.
		Assert.All (seen, i => Assert.InRange (i, 0.5f, 1f));
		Assert.True (seen.Distinct ().Count () > 2);
	}

	[Fact]
	public void theHighlightRotatorFacesThePlayerCamera ()
	{
		Scenes.game ();
		Engine.frame ();
		Transform arrow = find<HighlightRotator> ("Arrow").transform;
		Vector3 toCamera = (Manager.ctrlPlayerCam.transform.position - arrow.position).normalized;
		// The arrow's forward must match the unit direction to the player camera within 0.001.
		Assert.True ((arrow.forward - toCamera).magnitude < 0.001f);
	}

	[Fact]
	public void aCameraZoneChangesTheCameraOnlyForThePlayerOutsideItsMask ()
	{
		Scenes.game ();
		Engine.frame ();
		CameraOffsetModifier zone = find<CameraOffsetModifier> ("CameraZone");
		Collider jim = Manager.player.GetComponent<Collider> ();
		// A collider that is not the player's must leave the camera angle at 0.
		zone.gameObject.SendMessage ("OnTriggerEnter", add<SphereCollider> ("Ball"));
		Assert.Equal (0, Manager.ctrlPlayerCam.angle);
		zone.gameObject.SendMessage ("OnTriggerEnter", jim);
		Engine.frame ();
		// Inside the zone, the camera sits at (0, 3, -6) with angle 20 and looks downward. Leaving
		// restores (0, 1, -10) and angle 0.
		Assert.Equal (20, Manager.ctrlPlayerCam.angle);
		Assert.Equal (new Vector3 (0, 3, -6).ToString (), Manager.ctrlPlayerCam.transform.position.ToString ());
		Assert.True (Manager.ctrlPlayerCam.transform.forward.y < -0.3f);
		zone.gameObject.SendMessage ("OnTriggerExit", jim);
		Engine.frame ();
		Assert.Equal (0, Manager.ctrlPlayerCam.angle);
		Assert.Equal (new Vector3 (0, 1, -10).ToString (), Manager.ctrlPlayerCam.transform.position.ToString ());
		// A mask of 1 is the bit 1 << 0, the Default layer; with it the player's entry is ignored.
		zone.layerMask = 1;
		zone.gameObject.SendMessage ("OnTriggerEnter", jim);
		Assert.Equal (0, Manager.ctrlPlayerCam.angle);
	}

	// a box with an outlined child renderer (a toon and an unknown material) and a plain one
	private static GameObject box (out Renderer outlined, out Renderer plain)
	{
		GameObject box = new GameObject ("Box");
		outlined = add<Renderer> ("Outlined");
		outlined.tag = "Outline";
		outlined.transform.parent = box.transform;
		// The outlined renderer carries a toon material that gets outlined and a Glass material
		// that must stay as it is.
		outlined.materials = new[] { new Material (Shader.Find ("Toon/Lighted")) { name = "wood" }, new Material (Shader.Find ("Glass")) };
		plain = add<Renderer> ("Plain");
		plain.transform.parent = box.transform;
		plain.materials = new[] { new Material (Shader.Find ("Diffuse")) };
		return box;
	}

	[Fact]
	public void aGameHighlighterFadesItsTokenAndOutline ()
	{
		// Hotspots are turned off so that only setHighlight drives the fades.
		add<Manager> ("Manager").gameObject.AddComponent<Settings> ().hotspotsEnabled = false;
		tk2dSprite sprite = add<tk2dSprite> ("Token");
		sprite.color = new Color (1, 1, 1, 0);
		add<HighlightTokenController> ("Tokens").sprite = sprite;
		Material outline = new Material (Shader.Find ("Outlined"));
		outline.SetColor ("_OutlineColor", new Color (1, 1, 1, 0));
		OutlineController outlines = add<OutlineController> ("Outlines");
		outlines.outlineMaterialDiffuse = outlines.outlineMaterialTransparent = outline;
		Renderer outlined, plain;
		GameHighlighter highlighter = new GameHighlighter (box (out outlined, out plain));
		Material wood = outlined.materials [0];
		// The token is cloned without a parent, so Instantiate names it "Token(Clone)" before it
		// is placed under the box.
		tk2dSprite token = find<tk2dSprite> ("Token(Clone)");
		Assert.Equal ("Box", token.transform.parent.name);
		// Without a mount the token sits at height 0.3 over the box. With a mount it takes the
		// mount's position, y 2.
		Assert.Equal (0.3f, token.transform.position.y, 4);
		Transform mount = new GameObject ("Mount").transform;
		mount.position = new Vector3 (2, 2, 0);
		new GameHighlighter (new GameObject ("Other"), mount);
		Assert.Equal (2, mount.GetChild (0).position.y);
		highlighter.setHighlight (HighlightType.SELECTED);
		frames (15);
		// After 15 frames the fades reach full alpha; the upper bounds allow some overshoot.
		Assert.InRange (token.color.a, 1f, 1.1f);
		Assert.Equal ("Outlined", outlined.materials [0].shader.name);
		Assert.Equal ("wood", outlined.materials [0].name);
		Assert.InRange (outlined.materials [0].GetColor ("_OutlineColor").a, 1f, 1.2f);
		Assert.Equal ("Glass", outlined.materials [1].shader.name);
		Assert.Equal ("Diffuse", plain.materials [0].shader.name);
		highlighter.setHighlight (HighlightType.NORMAL);
		frames (15);
		Assert.InRange (token.color.a, -0.1f, 0f);
		// Going back to NORMAL restores the very same wood material instance, not a copy.
		Assert.Same (wood, outlined.materials [0]);
		Assert.Equal (HighlightType.NORMAL, highlighter.getHighlight ());
		highlighter.setHighlight (HighlightType.SELECTEDOUTOFRANGE);
		// resetGame must bring the highlight back to normal, with the original material and a
		// token fading to 0.
		Manager.resetGame ();
		frames (15);
		Assert.Same (wood, outlined.materials [0]);
		Assert.InRange (token.color.a, -0.1f, 0f);
	}

	[Fact]
	public void anInGameHighlighterSwapsShadersButNotIgnoredOnes ()
	{
		Renderer outlined, plain;
		GameObject go = box (out outlined, out plain);
		outlined.materials = new[] { new Material (Shader.Find ("Particles/Additive")), new Material (Shader.Find ("Diffuse")) };
		InGameHighlighter highlighter = new InGameHighlighter (go);
		// The swap runs without frames or a Manager. Untagged renderers are outlined too; only
		// Particles/Additive is left alone.
		highlighter.setHighlight (HighlightType.SELECTED);
		Assert.Equal ("Toon/Lighted Outline", outlined.materials [1].shader.name);
		Assert.Equal (0.8f, outlined.materials [1].GetColor ("_OutlineColor").a);
		Assert.Equal (0.02f, plain.materials [0].GetFloat ("_Outline"));
		Assert.Equal ("Particles/Additive", outlined.materials [0].shader.name);
		highlighter.setHighlight (HighlightType.HOTSPOTED);
		Assert.Equal (0.4f, outlined.materials [1].GetColor ("_OutlineColor").a);
		// NONE puts back plain Diffuse materials, which have no outline colour property.
		highlighter.setHighlight (HighlightType.NONE);
		Assert.Equal ("Diffuse", outlined.materials [1].shader.name);
		Assert.False (outlined.materials [1].HasProperty ("_OutlineColor"));
	}

	[Fact]
	public void theGuiCameraChangesStateAndResets ()
	{
		GameObject go = new GameObject ("GUICamera");
		go.AddComponent<Camera> ().orthographicSize = 3;
		GUICamera guiCamera = go.AddComponent<GUICamera> ();
		// AddComponent wakes the GUICamera, which is then expected to register itself with
		// Manager.
		Assert.Same (guiCamera, Manager.guiCamera);
		int calls = 0;
		// The callback is stored, not called, when the state changes.
		guiCamera.changeState (GUICamera.GUICamState.Gameview, () => calls++);
		Assert.Equal (GUICamera.GUICamState.Gameview, guiCamera.state);
		Assert.Equal (0, calls);
		guiCamera.stateChangeCallback ();
		guiCamera.changeState (GUICamera.GUICamState.Gameview, () => calls += 10);
		// By this point each callback has run once: 1 + 10 = 11.
		Assert.Equal (11, calls);
		guiCamera.camera.orthographicSize = 9;
		go.transform.position = new Vector3 (1, 2, 3);
		// reset puts back the orthographic size of 3 set before the camera woke, and moves the
		// camera to x 0.
		guiCamera.reset ();
		Assert.Equal (3, guiCamera.camera.orthographicSize);
		Assert.Equal (0, go.transform.position.x);
		guiCamera.transitionGameTarget = new GameObject ("Target").transform;
		guiCamera.transitionGameTargetPos_169 = new GameObject ("Pos169").transform;
		guiCamera.transitionGameTargetPos_43 = new GameObject ("Pos43").transform;
		guiCamera.transitionGameTargetPos_43.position = new Vector3 (4, 3, 0);
		// The 4:3 and 16:9 setters copy the matching marker's position onto the transition target.
		guiCamera.setTransitionGameTarget43 ();
		Assert.Equal (4, guiCamera.transitionGameTarget.position.x);
		guiCamera.setTransitionGameTarget169 ();
		Assert.Equal (0, guiCamera.transitionGameTarget.position.x);
	}

	[Fact]
	public void theFontManagerGivesTheFontOfAnIdOrTheFirstFont ()
	{
		tk2dFontData title = add<tk2dFontData> ("TitleFont"), body = add<tk2dFontData> ("BodyFont");
		// Resources.add makes each font object loadable under the path the fonts name.
		Resources.add ("Fonts/title", title.gameObject);
		Resources.add ("Fonts/body", body.gameObject);
		FontManager fonts = add<FontManager> ("Fonts");
		fonts.obdalorFonts = new[] { new ObdaLorFont { fontID = "title", fontDataFileName = "Fonts/title" }, new ObdaLorFont { fontID = "body", fontDataFileName = "Fonts/body" } };
		Assert.Same (body, FontManager.getInstance ().getFont ("body"));
		// An unknown id falls back to the first font in the list.
		Assert.Same (title, fonts.getFont ("unknown"));
	}
}
