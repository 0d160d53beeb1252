// Stand-in for the Unity engine (UnityEngine): objects, components, game objects, transforms and the
// inert editor attributes. A plain stand-in that lets the project's scripts run, not the engine:
// only the members that the project calls. Engine.cs beside it drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string _name = string.Empty;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		// clones a GameObject with its components and children; given a component, clones its GameObject
		// and returns the matching component of the clone
		public static Object Instantiate (Object original)
		{
			GameObject go = original as GameObject;
			if (go != null) {
				return go.clone (null);
			}
			Component c = (Component)original;
			return c.gameObject.clone (null).components [c.gameObject.components.IndexOf (c)];
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate (original);
			Transform t = clone is GameObject ? ((GameObject)clone).transform : ((Component)clone).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		internal Object cloneMembers ()
		{
			return (Object)MemberwiseClone ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws for a tag that is not defined in
		/// its tag manager.
		/// </summary>
		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		// Unity's old shortcut, still used by GUICamera and SaveGameData
		public Camera camera { get { return GetComponent<Camera> (); } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			return gameObject.GetComponentsInChildren<T> (includeInactive);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// runs the routine to its first yield now, then one step a frame
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ()) {
				Engine.coroutines.Add (new KeyValuePair<MonoBehaviour, IEnumerator> (this, routine));
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		// components added while the object was inactive wake when it is activated, as in Unity
		private List<Component> asleep = new List<Component> ();
		private bool _active = true;
		public Transform transform;
		public int layer = 0;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only this object's own sleeping components wake here, unlike Unity, where activating a
		/// parent also wakes its children's components.
		/// </summary>
		public void SetActive (bool value)
		{
			_active = value;
			foreach (Component c in asleep.ToArray ()) {
				wake (c);
			}
		}

		private void wake (Component c)
		{
			asleep.Remove (c);
			if (activeInHierarchy) {
				Engine.send (c, "Awake");
			} else {
				asleep.Add (c);
			}
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			wake (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			List<T> found = new List<T> ();
			if (includeInactive || activeInHierarchy) {
				found.AddRange (components.OfType<T> ());
				foreach (Transform child in transform.children) {
					found.AddRange (child.gameObject.GetComponentsInChildren<T> (includeInactive));
				}
			}
			return found.ToArray ();
		}

		// calls the named method of each component that has it, as the host's physics does for triggers
		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ()) {
				Engine.send (c, methodName, value);
			}
		}

		internal GameObject clone (Transform parent)
		{
			GameObject copy = new GameObject (name + (parent == null ? "(Clone)" : string.Empty));
			copy._active = _active;
			copy.layer = layer;
			copy.tag = tag;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.parent = parent;
			foreach (Component c in components.Skip (1)) {
				Component cc = (Component)c.cloneMembers ();
				cc.gameObject = copy;
				copy.components.Add (cc);
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.clone (copy.transform);
			}
			foreach (Component cc in copy.components.Skip (1)) {
				copy.wake (cc);
			}
			return copy;
		}
	}

	public class Transform : Component
	{
		private Transform _parent;
		internal List<Transform> children = new List<Transform> ();
		/// <summary>
		/// position is a plain field that does not follow the parent, unlike Unity, where a child
		/// moves with its parent.
		/// </summary>
		public Vector3 position = Vector3.zero;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null) {
					_parent.children.Remove (this);
				}
				_parent = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}

	// inert editor attributes
	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent (Type type)
		{
		}
	}
}
