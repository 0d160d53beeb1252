// Replacement for the cInput input-mapping asset, which can't be had here: a small working input map.
// Actions get a primary and a secondary key, named as InputSetup names them; ChangeKey makes the next
// key pressed the new binding; externalInputs / LoadExternal save and restore the current bindings.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class cInput
{
	// action, primary key, secondary key
	private static List<string[]> inputs = new List<string[]> ();
	private static List<string[]> defaults = new List<string[]> ();
	private static int changing = -1;
	private static int changingSlot = 0;

	// follows the keys pressed, frame by frame
	private class Watcher : MonoBehaviour
	{
		public void Update ()
		{
			if (changing >= 0 && Input.keyPressed != null) {
				inputs [changing] [changingSlot] = Input.keyPressed;
				changing = -1;
			}
		}
	}

	public static void Init ()
	{
		inputs.Clear ();
		defaults.Clear ();
		changing = -1;
		new GameObject ("cInput").AddComponent<Watcher> ();
	}

	public static void SetKey (string action, string primary, string secondary = "")
	{
		inputs.RemoveAll (i => i [0] == action);
		defaults.RemoveAll (i => i [0] == action);
		inputs.Add (new[] { action, primary, secondary });
		defaults.Add (new[] { action, primary, secondary });
	}

	// an axis is made of two actions' keys; the project reads no axis
	public static void SetAxis (string axis, string negative, string positive)
	{
	}

	public static int length { get { return inputs.Count; } }

	// 0: the action, 1: its primary key, 2: its secondary key ("..." while it waits for a key)
	public static string GetText (int index, int slot)
	{
		return index == changing && slot == changingSlot ? "..." : inputs [index] [slot];
	}

	public static void ChangeKey (int index, int slot)
	{
		changing = index;
		changingSlot = slot;
	}

	public static void ResetInputs ()
	{
		inputs = defaults.Select (d => (string[])d.Clone ()).ToList ();
		changing = -1;
	}

	public static string externalInputs {
		get { return string.Join (";", inputs.Select (i => string.Join ("|", i))); }
	}

	public static void LoadExternal (string externString)
	{
		foreach (string[] saved in externString.Split (';').Select (e => e.Split ('|')).Where (e => e.Length == 3)) {
			string[] input = inputs.FirstOrDefault (i => i [0] == saved [0]);
			if (input != null) {
				input [1] = saved [1];
				input [2] = saved [2];
			}
		}
	}

	// the action's primary or secondary key is down
	public static bool GetKey (string action)
	{
		string[] input = inputs.FirstOrDefault (i => i [0] == action);
		return input != null && input.Skip (1).Any (k => k != string.Empty && Input.GetKey (k));
	}
}
