/*
 * Drives the launcher scene with mouse moves, clicks, key presses and frames, and checks the
 * controls it draws, what it writes to PlayerPrefs and when it asks the engine to quit. Each test
 * builds the launcher with start, then finds and clicks controls by their text through the
 * SceneTest helpers. Tests that call start again after Engine.reset check which settings come back
 * from PlayerPrefs on the next start.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class LauncherTests : SceneTest
{
	private static ObdaLorLauncher start ()
	{
		ObdaLorLauncher launcher = Scenes.launcher ().GetComponent<ObdaLorLauncher> ();
		// One frame must run before any lookup, because drawn only searches controls that a frame
		// has drawn.
		Engine.frame ();
		return launcher;
	}

	private static void scrollDown ()
	{
		// Moves the mouse over the middle of the window and passes 1000 as the frame's third
		// argument; the input tab test passes -1000 the same way to bring the Space binding back
		// into view.
		Engine.moveMouse (400, 300);
		Engine.frame (false, null, 1000);
	}

	[Fact]
	public void startDrawsTabsAndButtonsWithTheSavedSettings ()
	{
		// The test expects quality 4 to show as Beautiful and the saved size to show as the label
		// 1280 x 720.
		PlayerPrefs.SetInt ("obdalor_qualitySetting", 4);
		PlayerPrefs.SetInt ("obdalor_screenWidth", 1280);
		PlayerPrefs.SetInt ("obdalor_screenHeight", 720);
		start ();
		Assert.Equal ("tab_activ", drawn ("Video").style);
		Assert.Equal ("button", drawn ("Input").style);
		Assert.NotNull (drawn ("Save & Exit"));
		Assert.NotNull (drawn ("Play"));
		Assert.NotNull (drawn ("Beautiful"));
		Assert.NotNull (drawn ("1280 x 720"));
		// The toggle's label keeps its trailing space; "[x] " is the on state and "[ ] " the off
		// state.
		Assert.NotNull (drawn ("[x] "));
	}

	[Fact]
	public void aClickOnATabTitleShowsThatTab ()
	{
		start ();
		click ("Input");
		Assert.Equal ("tab_activ", drawn ("Input").style);
		Assert.NotNull (drawn ("Keyboard: Show Hotspot"));
		Assert.Null (drawn ("Quality"));
		click ("Video");
		Assert.NotNull (drawn ("Quality"));
	}

	[Fact]
	public void videoComboBoxesTakeTheClickedItemAndCloseAndTheToggleFlips ()
	{
		start ();
		// A click on the shown quality opens its list, and a click on Good picks it and closes the
		// list, so Fantastic is no longer drawn.
		click ("Fastest");
		click ("Good");
		Assert.NotNull (drawn ("Good"));
		Assert.Null (drawn ("Fantastic"));
		// Right after the resolution list opens, 1680 x 1050 is not yet found; it can be clicked
		// only after the mouse moves to (375, 250) and one more frame runs.
		click ("1920 x 1080");
		Assert.Null (drawn ("1680 x 1050"));
		Engine.moveMouse (375, 250);
		Engine.frame (false, null, 40);
		click ("1680 x 1050");
		Assert.NotNull (drawn ("1680 x 1050"));
		click ("1680 x 1050");
		// A click at (700, 400), outside the open list, closes it and keeps 1680 x 1050 as the
		// choice.
		click (700, 400);
		Assert.Null (drawn ("1366 x 768"));
		Assert.NotNull (drawn ("1680 x 1050"));
		click ("[x] ");
		Assert.NotNull (drawn ("[ ] "));
	}

	[Fact]
	public void inputTabRebindsAKeyAndResetsToDefaults ()
	{
		start ();
		click ("Input");
		// Escape uses the inactive style, and a click on it starts no rebinding, so "..." never
		// appears.
		Assert.Equal ("button_inactive", drawn ("Escape").style);
		click ("Escape");
		Assert.Null (drawn ("..."));
		click ("Space");
		Assert.NotNull (drawn ("..."));
		// H is sent with this frame, and the second frame lets the new label be drawn in place of
		// Space.
		Engine.frame (false, "H");
		Engine.frame ();
		Assert.NotNull (drawn ("H"));
		Assert.Null (drawn ("Space"));
		scrollDown ();
		click ("[x] ");
		Assert.NotNull (drawn ("[ ] "));
		// Reset turns the toggle back on and restores Space, which is checked after scrolling back
		// up.
		click ("Reset to Defaults");
		Assert.NotNull (drawn ("[x] "));
		Engine.moveMouse (400, 300);
		Engine.frame (false, null, -1000);
		Assert.NotNull (drawn ("Space"));
	}

	[Fact]
	public void saveAndExitKeepsTheSettingsForTheNextStart ()
	{
		start ();
		click ("Fastest");
		click ("Simple");
		click ("[x] ");
		click ("Input");
		click ("P");
		Engine.frame (false, "F1");
		scrollDown ();
		click ("[x] ");
		click ("Save & Exit");
		Assert.True (Engine.quit);
		Engine.reset ();
		start ();
		Assert.NotNull (drawn ("Simple"));
		Assert.NotNull (drawn ("[ ] "));
		click ("Input");
		Assert.NotNull (drawn ("F1"));
		scrollDown ();
		Assert.NotNull (drawn ("[ ] "));
	}

	[Fact]
	public void playSavesStartsTheGameAndQuits ()
	{
		// The game file is a shell script that writes its arguments into started, so the test can
		// see how the launcher ran it.
		string game = Path.Combine (dir, "ObdaLor.x86_64"), started = Path.Combine (dir, "started");
		File.WriteAllText (game, "#!/bin/sh\necho \"$*\" > \"" + started + "\"\n");
		File.SetUnixFileMode (game, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
		string cwd = Directory.GetCurrentDirectory ();
		// The click runs with dir as the working directory, and finally restores the old directory
		// even if the click throws.
		Directory.SetCurrentDirectory (dir);
		try {
			start ();
			click ("Play");
		} finally {
			Directory.SetCurrentDirectory (cwd);
		}
		// The game runs as its own process, so the test waits up to 50 × 100 ms = 5 s for the file
		// to appear, then 100 ms more for echo to finish writing.
		for (int i = 0; i < 50 && !File.Exists (started); i++) {
			Thread.Sleep (100);
		}
		Thread.Sleep (100);
		Assert.Equal ("./", File.ReadAllText (started).Trim ());
		Assert.True (Engine.quit);
		// prefs.txt is the PlayerPrefs file that SceneTest set through UNITY_PLAYERPREFS, so Play
		// has saved the settings before quitting.
		Assert.Contains ("obdalor_qualitySetting", File.ReadAllText (Path.Combine (dir, "prefs.txt")));
	}

	[Fact]
	public void onlyKnownKeysAreSavedAndBoolsGoAsOneOrZero ()
	{
		ObdaLorLauncher launcher = start ();
		// A key the launcher does not list is set here, yet after the toggle click and
		// Engine.reset it is absent from PlayerPrefs, while the fullscreen value is stored as 0.
		launcher.setConfigValue<int> ("unknown", 3);
		click ("[x] ");
		Engine.reset ();
		Assert.False (PlayerPrefs.HasKey ("unknown"));
		Assert.Equal (0, PlayerPrefs.GetInt ("obdalor_fullscreen"));
		Assert.Contains ("Keyboard: Back|Escape|", PlayerPrefs.GetString ("inputConfig"));
		// A stored 2 still reads back as true, and a width of 1000 with no matching entry shows as
		// 640 x 480.
		PlayerPrefs.SetInt ("obdalor_fullscreen", 2);
		PlayerPrefs.SetInt ("obdalor_screenWidth", 1000);
		launcher = start ();
		Assert.True (launcher.getConfigValue<bool> ("obdalor_fullscreen"));
		Assert.NotNull (drawn ("640 x 480"));
	}
}
