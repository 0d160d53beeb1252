// Stand-in for the Unity engine (UnityEngine): input, time, screen, quality levels, player prefs, the
// application, logging and gizmos, with only the members that the project calls. The host (the
// frame driver in Engine.cs) feeds the input; PlayerPrefs live in one plain file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Input
	{
		// screen space, y up
		public static Vector3 mousePosition;
		internal static bool mouseUp;
		internal static string keyDown;
		internal static HashSet<string> held = new HashSet<string> ();

		// the stand-in's own (not Unity API): the key pressed in this frame, named as InputSetup names keys
		public static string keyPressed { get { return keyDown; } }

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && mouseUp;
		}

		public static bool GetButtonUp (string buttonName)
		{
			return buttonName == "Fire1" && mouseUp;
		}

		public static bool GetKey (string keyName)
		{
			return held.Contains (keyName) || keyDown == keyName;
		}
	}

	public static class Time
	{
		// one frame of the stand-in lasts a fixed step
		public static float deltaTime = 0.1f;
		public static float time = 0;
		public static int frameCount = 0;
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;

		// the stand-in display and its modes
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }

		private static readonly Resolution[] modes = new[] { "640x480", "800x600", "1024x768", "1280x720", "1280x800", "1280x1024", "1366x768", "1600x900", "1680x1050", "1920x1080" }
			.Select (m => new Resolution { width = int.Parse (m.Split ('x') [0]), height = int.Parse (m.Split ('x') [1]) }).ToArray ();

		public static Resolution[] resolutions { get { return (Resolution[])modes.Clone (); } }

		public static void SetResolution (int w, int h, bool fullscreen)
		{
			width = w;
			height = h;
		}
	}

	public static class QualitySettings
	{
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
	}

	// one file of "key<TAB>type<TAB>value" lines, in the working folder or where UNITY_PLAYERPREFS points;
	// the launcher and the game share it
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> prefs;

		private static string path { get { return Environment.GetEnvironmentVariable ("UNITY_PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		private static Dictionary<string, object> all {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, object> ();
					if (File.Exists (path)) {
						foreach (string[] line in File.ReadAllLines (path).Select (l => l.Split ('\t'))) {
							prefs [line [0]] = line [1] == "int" ? (object)int.Parse (line [2]) : line [2];
						}
					}
				}
				return prefs;
			}
		}

		// forget what was read, so that the file is read again (the stand-in's own, for a new run)
		internal static void reload ()
		{
			prefs = null;
		}

		public static bool HasKey (string key)
		{
			return all.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			object value;
			return all.TryGetValue (key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString (string key)
		{
			object value;
			return all.TryGetValue (key, out value) && value is string ? (string)value : string.Empty;
		}

		public static void SetInt (string key, int value)
		{
			all [key] = value;
		}

		public static void SetString (string key, string value)
		{
			all [key] = value;
		}

		public static void Save ()
		{
			File.WriteAllLines (path, all.Select (p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		LinuxPlayer
	}

	public class AsyncOperation
	{
		private int frame = Time.frameCount;

		// done at the next frame
		public bool isDone { get { return Time.frameCount > frame; } }
	}

	public static class Application
	{
		public static bool isPlaying = true;

		// the player for the operating system that runs the process
		public static RuntimePlatform platform {
			get {
				return RuntimeInformation.IsOSPlatform (OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer
					: RuntimeInformation.IsOSPlatform (OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}

		public static string dataPath { get { return Path.Combine (Directory.GetCurrentDirectory (), "ObdaLor_Data"); } }

		// ends the run after this frame and sends OnApplicationQuit
		public static void Quit ()
		{
			Engine.quitRequested = true;
		}

		// levels are engine scenes, which this stand-in does not have: the operation loads nothing
		public static AsyncOperation LoadLevelAdditiveAsync (string levelName)
		{
			Debug.Log ("Level loaded (an empty engine scene): " + levelName);
			return new AsyncOperation ();
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.log.Add (message.ToString ());
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Log ("ERROR: " + message);
		}
	}

	public static class Gizmos
	{
		// editor only: nothing to draw in a player
		public static void DrawIcon (Vector3 center, string name, bool allowScaling)
		{
		}
	}
}
