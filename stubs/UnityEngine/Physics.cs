// Stand-in for the Unity engine (UnityEngine): physics queries over the scene's active sphere colliders,
// layers, a plain perspective camera and lights. Not Unity's physics or renderer: no bodies, no
// collisions (the host sends trigger messages itself), and a camera renders a blank image.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		// distance along the ray to the collider, or -1 where the ray misses it
		internal abstract float intersect (Ray ray);

		internal abstract bool overlaps (Vector3 center, float radius);
	}

	// the one concrete collider shape that scenes add
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override float intersect (Ray ray)
		{
			Vector3 oc = ray.origin - (transform.position + center);
			float b = Vector3.Dot (oc, ray.direction);
			float disc = b * b - Vector3.Dot (oc, oc) + radius * radius;
			if (disc < 0) {
				return -1;
			}
			float t = -b - (float)Math.Sqrt (disc);
			return t >= 0 ? t : -b + (float)Math.Sqrt (disc);
		}

		internal override bool overlaps (Vector3 point, float r)
		{
			return Vector3.Distance (point, transform.position + center) <= r + radius;
		}
	}

	public static class Physics
	{
		private static IEnumerable<Collider> colliders (int layerMask)
		{
			return Object.FindObjectsOfType<Collider> ().Where (c => (layerMask & (1 << c.gameObject.layer)) != 0);
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			foreach (Collider c in colliders (layerMask)) {
				float t = c.intersect (ray);
				if (t >= 0 && t <= distance && (hitInfo.collider == null || t < hitInfo.distance)) {
					hitInfo.collider = c;
					hitInfo.distance = t;
				}
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask)
		{
			return colliders (layerMask).Where (c => c.overlaps (position, radius)).ToArray ();
		}
	}

	public struct LayerMask
	{
		private static Dictionary<string, int> layers = new Dictionary<string, int> {
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};
		public int value;

		public static implicit operator int (LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask (int value)
		{
			return new LayerMask { value = value };
		}

		// Unity's built-in layers, and a user layer from 8 on for each new name
		public static int NameToLayer (string layerName)
		{
			if (!layers.ContainsKey (layerName)) {
				layers [layerName] = Math.Max (8, layers.Values.Max () + 1);
			}
			return layers [layerName];
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 5;
		public RenderTexture targetTexture;
		private float _aspect = 0;

		public float aspect {
			get { return _aspect > 0 ? _aspect : (float)Screen.width / Screen.height; }
			set { _aspect = value; }
		}

		public static Camera main {
			get { return Object.FindObjectsOfType<Camera> ().FirstOrDefault (c => c.tag == "MainCamera"); }
		}

		// a perspective camera looking along its forward axis; screen space has y up
		public Ray ScreenPointToRay (Vector3 position)
		{
			float tanHalf = (float)Math.Tan (fieldOfView * Math.PI / 360);
			Vector3 local = new Vector3 ((position.x / Screen.width * 2 - 1) * tanHalf * aspect, (position.y / Screen.height * 2 - 1) * tanHalf, 1);
			return new Ray (transform.position, transform.rotation * local);
		}

		// draws nothing: the target (or the active render texture) becomes a blank image of its size
		public void Render ()
		{
			RenderTexture target = targetTexture ?? RenderTexture.active;
			if (target != null) {
				Array.Clear (target.pixels, 0, target.pixels.Length);
			}
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}
}
