/*
 * Base for the scene tests: it gives each test a temporary folder as HOME and for PlayerPrefs,
 * resets the engine before and after each test, and offers helpers that find drawn controls by
 * text, click them, search the log, step frames and find components by name.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from a fresh scene, with HOME and PlayerPrefs under a temporary folder.
public abstract class SceneTest : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for every test, so each test gets its own folder.
	/// </summary>
	protected string dir = Directory.CreateTempSubdirectory ("roach").FullName;

	protected SceneTest ()
	{
		Environment.SetEnvironmentVariable ("HOME", dir);
		// With XDG_CONFIG_HOME cleared, config paths fall back to HOME/.config.
		Environment.SetEnvironmentVariable ("XDG_CONFIG_HOME", null);
		Environment.SetEnvironmentVariable ("UNITY_PLAYERPREFS", Path.Combine (dir, "prefs.txt"));
		Engine.reset ();
	}

	public void Dispose ()
	{
		Engine.reset ();
	}

	protected static DrawnControl drawn (string text)
	{
		// The last control drawn with this text wins, or null if none has it.
		return Engine.drawn.LastOrDefault (c => c.text == text);
	}

	protected static void click (float x, float y)
	{
		Engine.moveMouse (x, y);
		Engine.frame (true);
	}

	protected static void click (string text)
	{
		Rect r = drawn (text).rect;
		// Clicks the centre of the control's rect.
		click (r.x + r.width / 2, r.y + r.height / 2);
	}

	protected static bool logged (string part)
	{
		return Engine.log.Any (l => l.Contains (part));
	}

	protected static void frames (int n)
	{
		for (int i = 0; i < n; i++) {
			Engine.frame ();
		}
	}

	protected static T find<T> (string name) where T : Component
	{
		// First throws if no component has this name.
		return UnityEngine.Object.FindObjectsOfType<T> ().First (c => c.name == name);
	}
}
