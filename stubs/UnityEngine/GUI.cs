// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI (GUI, GUILayout and their
// styles, contents and events). Nothing is painted: each call records the control it drew (kind,
// rect, text) in Engine.drawn, and buttons, toggles and grids answer a mouse-up inside their rect.
// GUILayout places its controls with a plain flow layout; scroll views clip and offset their content.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUIContent
	{
		public string text;

		public GUIContent (string text)
		{
			this.text = text;
		}
	}

	public class GUIStyle
	{
		public string name;

		public GUIStyle (string name)
		{
			this.name = name;
		}

		// one line of text for each content
		public float CalcHeight (GUIContent content, float width)
		{
			// A fixed 20 in this stub whatever the text and width, while Unity measures the
			// content with the style's font and wrapping.
			return 20;
		}

		public static implicit operator GUIStyle (string styleName)
		{
			return GUI.skin.GetStyle (styleName);
		}
	}

	public class GUISkin : Object
	{
		private Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle> ();

		// a default style for a name that the skin lacks
		public GUIStyle GetStyle (string styleName)
		{
			if (!styles.ContainsKey (styleName)) {
				styles [styleName] = new GUIStyle (styleName);
			}
			return styles [styleName];
		}
	}

	public enum FocusType
	{
		Passive
	}

	public enum EventType
	{
		MouseUp,
		ScrollWheel,
		Repaint
	}

	public class Event
	{
		public static Event current = new Event ();
		public EventType type = EventType.Repaint;
		// GUI space, y down
		public Vector2 mousePosition;
		public Vector2 delta;

		public EventType GetTypeForControl (int controlID)
		{
			return type;
		}
	}

	public static class GUIUtility
	{
		internal static int lastControlID = 0;

		// counts up within a frame
		public static int GetControlID (FocusType focus)
		{
			return ++lastControlID;
		}
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin ();
		// the origin of the rects given now, and the visible part, both in GUI space
		private static Vector2 origin;
		private static Rect clip;
		private static Stack<KeyValuePair<Vector2, Rect>> clips = new Stack<KeyValuePair<Vector2, Rect>> ();

		internal static void beginFrame (Event e)
		{
			Event.current = e;
			GUIUtility.lastControlID = 0;
			origin = Vector2.zero;
			clip = new Rect (0, 0, Screen.width, Screen.height);
			clips.Clear ();
			GUILayout.beginFrame ();
		}

		internal static Rect pushClip (Rect r, Vector2 contentOrigin)
		{
			Rect abs = new Rect (r.x + origin.x, r.y + origin.y, r.width, r.height);
			clips.Push (new KeyValuePair<Vector2, Rect> (origin, clip));
			float x = Math.Max (clip.x, abs.x), y = Math.Max (clip.y, abs.y);
			clip = new Rect (x, y, Math.Max (0, Math.Min (clip.x + clip.width, abs.x + abs.width) - x), Math.Max (0, Math.Min (clip.y + clip.height, abs.y + abs.height) - y));
			origin = new Vector2 (abs.x + contentOrigin.x, abs.y + contentOrigin.y);
			return abs;
		}

		internal static void popClip ()
		{
			origin = clips.Peek ().Key;
			clip = clips.Pop ().Value;
		}

		// records the control where it is visible; true when the mouse went up inside it
		private static bool draw (string kind, Rect r, string text, GUIStyle style)
		{
			Rect abs = new Rect (r.x + origin.x, r.y + origin.y, r.width, r.height);
			if (abs.x < clip.x + clip.width && abs.x + abs.width > clip.x && abs.y < clip.y + clip.height && abs.y + abs.height > clip.y) {
				Engine.drawn.Add (new DrawnControl { kind = kind, rect = abs, text = text, style = style == null ? null : style.name });
			}
			Event e = Event.current;
			// A mouse-up alone counts as a click in this stub, while Unity's button also needs the
			// press to have begun on it.
			return e.type == EventType.MouseUp && abs.Contains (e.mousePosition) && clip.Contains (e.mousePosition);
		}

		public static void DrawTexture (Rect position, Texture image)
		{
			draw ("Texture", position, image == null ? string.Empty : image.name, null);
		}

		public static bool Button (Rect position, string text)
		{
			return Button (position, text, skin.GetStyle ("button"));
		}

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			return draw ("Button", position, text, style);
		}

		public static bool Button (Rect position, GUIContent content, GUIStyle style)
		{
			return Button (position, content.text, style);
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			draw ("Label", position, text, style);
		}

		public static void Box (Rect position, string text)
		{
			draw ("Box", position, text, skin.GetStyle ("box"));
		}

		public static bool Toggle (Rect position, bool value, string text)
		{
			return draw ("Toggle", position, (value ? "[x] " : "[ ] ") + text, skin.GetStyle ("toggle")) ? !value : value;
		}

		public static int SelectionGrid (Rect position, int selected, GUIContent[] contents, int xCount, GUIStyle style)
		{
			int rows = (contents.Length + xCount - 1) / xCount;
			float w = position.width / xCount, h = position.height / rows;
			int chosen = selected;
			for (int i = 0; i < contents.Length; i++) {
				if (draw ("Item", new Rect (position.x + i % xCount * w, position.y + i / xCount * h, w, h), (i == selected ? "* " : string.Empty) + contents [i].text, style)) {
					chosen = i;
				}
			}
			return chosen;
		}

		// the content's viewRect.x/y stands at the view's top left corner, moved by the scroll position;
		// the wheel turned over the view scrolls it within the content
		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Event e = Event.current;
			Rect abs = new Rect (position.x + origin.x, position.y + origin.y, position.width, position.height);
			if (e.type == EventType.ScrollWheel && abs.Contains (e.mousePosition)) {
				scrollPosition.y = Math.Max (0, Math.Min (scrollPosition.y + e.delta.y, viewRect.height - position.height));
			}
			draw ("ScrollView", position, "scrolled " + scrollPosition.y, null);
			pushClip (position, new Vector2 (-viewRect.x - scrollPosition.x, -viewRect.y - scrollPosition.y));
			return scrollPosition;
		}

		public static void EndScrollView ()
		{
			popClip ();
		}
	}

	public class GUILayoutOption
	{
		internal bool isWidth;
		internal float value;
	}

	public static class GUILayout
	{
		private class Group
		{
			public bool horizontal;
			// origin, extent so far, and the end of the space it may fill
			public float x, y, w, h, maxW, maxH;
			public int scrollView = -1;
		}

		private static Stack<Group> groups = new Stack<Group> ();
		private static Dictionary<int, float> contentHeights = new Dictionary<int, float> ();
		private static int scrollViews = 0;

		internal static void beginFrame ()
		{
			groups.Clear ();
			scrollViews = 0;
			groups.Push (new Group { maxW = Screen.width, maxH = Screen.height });
		}

		private static void grow (Group g, float w, float h)
		{
			if (g.horizontal) {
				g.w += w;
				g.h = Math.Max (g.h, h);
			} else {
				g.h += h;
				g.w = Math.Max (g.w, w);
			}
		}

		private static Rect next (float w, float h)
		{
			Group g = groups.Peek ();
			Rect r = g.horizontal ? new Rect (g.x + g.w, g.y, w, h) : new Rect (g.x, g.y + g.h, w, h);
			grow (g, w, h);
			return r;
		}

		private static Rect next (string text, GUILayoutOption[] options)
		{
			GUILayoutOption width = options.FirstOrDefault (o => o.isWidth), height = options.FirstOrDefault (o => !o.isWidth);
			// The width is a fixed 8 per character plus 8 in this stub, while Unity sizes the
			// control from the style's measured text.
			return next (width != null ? width.value : Math.Max (20, 8 * text.Length + 8), height != null ? height.value : 20);
		}

		private static void beginGroup (bool horizontal)
		{
			Group p = groups.Peek ();
			groups.Push (new Group {
				horizontal = horizontal, maxW = p.maxW, maxH = p.maxH,
				x = p.horizontal ? p.x + p.w : p.x, y = p.horizontal ? p.y : p.y + p.h
			});
		}

		private static void endGroup ()
		{
			Group g = groups.Pop ();
			grow (groups.Peek (), g.w, g.h);
		}

		public static GUILayoutOption Width (float width)
		{
			return new GUILayoutOption { isWidth = true, value = width };
		}

		public static GUILayoutOption Height (float height)
		{
			return new GUILayoutOption { value = height };
		}

		public static void BeginArea (Rect screenRect)
		{
			GUI.pushClip (screenRect, Vector2.zero);
			groups.Push (new Group { maxW = screenRect.width, maxH = screenRect.height });
		}

		public static void EndArea ()
		{
			groups.Pop ();
			GUI.popClip ();
		}

		public static void BeginHorizontal ()
		{
			beginGroup (true);
		}

		public static void EndHorizontal ()
		{
			endGroup ();
		}

		public static void BeginVertical ()
		{
			beginGroup (false);
		}

		public static void EndVertical ()
		{
			endGroup ();
		}

		public static void Space (float pixels)
		{
			Group g = groups.Peek ();
			grow (g, g.horizontal ? pixels : 0, g.horizontal ? 0 : pixels);
		}

		public static void Label (string text, params GUILayoutOption[] options)
		{
			Label (text, GUI.skin.GetStyle ("label"), options);
		}

		public static void Label (string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Label (next (text, options), text, style);
		}

		public static bool Button (string text, params GUILayoutOption[] options)
		{
			return GUI.Button (next (text, options), text);
		}

		public static bool Toggle (bool value, string text, params GUILayoutOption[] options)
		{
			return GUI.Toggle (next (text, options), value, text);
		}

		// fills the rest of its area; its content's height is the one it had in the last frame
		public static Vector2 BeginScrollView (Vector2 scrollPosition)
		{
			Group g = groups.Peek ();
			float x = g.horizontal ? g.x + g.w : g.x, y = g.horizontal ? g.y : g.y + g.h;
			Rect position = next (g.maxW - x, g.maxH - y);
			float contentHeight;
			contentHeights.TryGetValue (scrollViews, out contentHeight);
			scrollPosition = GUI.BeginScrollView (position, scrollPosition, new Rect (0, 0, position.width, contentHeight));
			groups.Push (new Group { maxW = position.width, maxH = float.MaxValue, scrollView = scrollViews++ });
			return scrollPosition;
		}

		public static void EndScrollView ()
		{
			Group g = groups.Pop ();
			contentHeights [g.scrollView] = g.h;
			GUI.EndScrollView ();
		}
	}
}
