// The Unity stand-in's own frame driver: not Unity API. The host (example/, or a test) builds a scene,
// sets the input for a frame and calls frame(); one call runs one frame as the Unity player would:
// Start once for each component that has not started, then Update, LateUpdate, coroutine steps and
// OnGUI (once more, for Repaint, after a mouse-up's or a scroll's pass). Only active objects and
// enabled components take part. Application.Quit ends the run after the frame and sends
// OnApplicationQuit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// a control that OnGUI drew in the last frame, in GUI space (y down)
	public class DrawnControl
	{
		public string kind, text, style;
		public Rect rect;

		public override string ToString ()
		{
			return kind + " " + rect + " \"" + text + "\"" + (style == null ? string.Empty : " [" + style + "]");
		}
	}

	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>> ();
		private static HashSet<Component> started = new HashSet<Component> ();
		private static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo> ();
		private static Vector2 mouse = Vector2.zero;
		internal static bool quitRequested = false;
		// what Debug.Log printed since the run began, and what OnGUI drew in the last frame
		public static List<string> log = new List<string> ();
		public static List<DrawnControl> drawn = new List<DrawnControl> ();
		public static bool quit { get; private set; }

		// a new, empty scene; the former run gets OnApplicationQuit if it has not quit
		public static void reset ()
		{
			if (!quit) {
				sendQuit ();
			}
			objects.Clear ();
			coroutines.Clear ();
			started.Clear ();
			log.Clear ();
			drawn.Clear ();
			quitRequested = quit = false;
			Time.time = 0;
			Time.frameCount = 0;
			Input.held.Clear ();
			Screen.SetResolution (800, 600, false);
			GUI.skin = new GUISkin ();
			PlayerPrefs.reload ();
			moveMouse (0, 0);
		}

		// the mouse position in GUI space (y down), from this frame on
		public static void moveMouse (float x, float y)
		{
			mouse = new Vector2 (x, y);
		}

		// a key held down (or let go) from this frame on
		public static void holdKey (string key, bool down)
		{
			if (down) {
				Input.held.Add (key);
			} else {
				Input.held.Remove (key);
			}
		}

		// one frame, with the left mouse button let go, a key pressed and the wheel turned in it
		public static void frame (bool mouseUp = false, string keyPressed = null, float scroll = 0)
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Input.mousePosition = new Vector3 (mouse.x, Screen.height - mouse.y, 0);
			Input.mouseUp = mouseUp;
			Input.keyDown = keyPressed;
			List<Component> live = objects.SelectMany (o => o.components).ToList ();
			foreach (Component c in live) {
				if (active (c) && started.Add (c)) {
					send (c, "Start");
				}
			}
			each (live, "Update");
			each (live, "LateUpdate");
			// Coroutines step after LateUpdate here; in Unity a routine that yielded null resumes
			// after Update and before LateUpdate.
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> routine in coroutines.ToArray ()) {
				if (active (routine.Key) && !step (routine.Value)) {
					coroutines.Remove (routine);
				}
			}
			drawn.Clear ();
			GUI.beginFrame (new Event {
				type = mouseUp ? EventType.MouseUp : scroll != 0 ? EventType.ScrollWheel : EventType.Repaint,
				mousePosition = mouse,
				delta = new Vector2 (0, scroll)
			});
			each (live, "OnGUI");
			if (mouseUp || scroll != 0) {
				drawn.Clear ();
				GUI.beginFrame (new Event { type = EventType.Repaint, mousePosition = mouse });
				each (live, "OnGUI");
			}
			Input.mouseUp = false;
			Input.keyDown = null;
			if (quitRequested && !quit) {
				sendQuit ();
			}
		}

		private static bool step (IEnumerator routine)
		{
			try {
				return routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogError (e);
				return false;
			}
		}

		private static void sendQuit ()
		{
			quit = true;
			each (objects.SelectMany (o => o.components).ToList (), "OnApplicationQuit");
		}

		private static bool active (Component c)
		{
			Behaviour b = c as Behaviour;
			return c.gameObject.activeInHierarchy && (b == null || b.enabled);
		}

		private static void each (List<Component> components, string method)
		{
			foreach (Component c in components) {
				if (active (c)) {
					send (c, method);
				}
			}
		}

		// calls a component's message method (public or not, declared on its class or a base class);
		// an exception is logged and the frame goes on, as in Unity
		internal static void send (Component c, string method, object value = null)
		{
			int arity = value == null ? 0 : 1;
			string key = c.GetType ().FullName + "." + method + "/" + arity;
			MethodInfo m;
			if (!messages.TryGetValue (key, out m)) {
				for (Type t = c.GetType (); m == null && t != typeof(Component); t = t.BaseType) {
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (mi => mi.Name == method && mi.GetParameters ().Length == arity);
				}
				messages [key] = m;
			}
			if (m != null) {
				try {
					m.Invoke (c, value == null ? null : new[] { value });
				} catch (TargetInvocationException e) {
					Debug.LogError (e.InnerException);
				}
			}
		}
	}
}
