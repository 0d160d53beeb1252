// Stand-in for the Unity engine (UnityEngine): renderers, materials, shaders, textures and resources.
// Nothing is drawn: materials only keep their shader and named values, textures keep plain pixels,
// and PNG files are written and read through the BigGustave package.
using System;
using System.Collections.Generic;
using BigGustave;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] _materials = new Material[0];

		/// <summary>
		/// Gives a copy of the array that holds the same Material objects, unlike Unity, which
		/// creates a new copy of each material when materials is read; sharedMaterials below is
		/// that same array.
		/// </summary>
		public Material[] materials {
			get { return (Material[])_materials.Clone (); }
			set { _materials = (Material[])value.Clone (); }
		}

		public Material[] sharedMaterials {
			get { return materials; }
			set { materials = value; }
		}
	}

	public class Shader : Object
	{
		private static Dictionary<string, Shader> shaders = new Dictionary<string, Shader> ();

		// one shader object for each name
		public static Shader Find (string name)
		{
			if (!shaders.ContainsKey (name)) {
				shaders [name] = new Shader { name = name };
			}
			return shaders [name];
		}
	}

	public class Material : Object
	{
		private Dictionary<string, object> properties = new Dictionary<string, object> ();
		public Shader shader;

		public Material (Shader shader)
		{
			this.shader = shader;
		}

		public Material (Material source)
		{
			name = source.name;
			shader = source.shader;
			CopyPropertiesFromMaterial (source);
		}

		public Color color {
			get { return GetColor ("_Color"); }
			set { SetColor ("_Color", value); }
		}

		public Texture mainTexture {
			get { return GetTexture ("_MainTex"); }
			set { SetTexture ("_MainTex", value); }
		}

		public bool HasProperty (string propertyName)
		{
			// Only names set through the Set calls or copied from another material count here,
			// unlike Unity, which checks the shader's properties.
			return properties.ContainsKey (propertyName);
		}

		public void CopyPropertiesFromMaterial (Material source)
		{
			properties = new Dictionary<string, object> (source.properties);
		}

		private T get<T> (string propertyName)
		{
			object value;
			return properties.TryGetValue (propertyName, out value) && value is T ? (T)value : default(T);
		}

		public Color GetColor (string propertyName)
		{
			return get<Color> (propertyName);
		}

		public void SetColor (string propertyName, Color value)
		{
			properties [propertyName] = value;
		}

		public float GetFloat (string propertyName)
		{
			return get<float> (propertyName);
		}

		public void SetFloat (string propertyName, float value)
		{
			properties [propertyName] = value;
		}

		public Texture GetTexture (string propertyName)
		{
			return get<Texture> (propertyName);
		}

		public void SetTexture (string propertyName, Texture value)
		{
			properties [propertyName] = value;
		}
	}

	public enum TextureFormat
	{
		RGB24
	}

	public class Texture : Object
	{
		public int width, height;
		// blue, green, red, alpha for each pixel, rows from the top
		internal byte[] pixels;

		internal Texture (int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 4];
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		private RenderTexture (int width, int height) : base (width, height)
		{
		}

		public static RenderTexture GetTemporary (int width, int height, int depthBuffer)
		{
			return new RenderTexture (width, height);
		}

		public static void ReleaseTemporary (RenderTexture temp)
		{
		}
	}

	public class Texture2D : Texture
	{
		private bool alpha = true;

		public Texture2D (int width, int height) : base (width, height)
		{
		}

		public Texture2D (int width, int height, TextureFormat format, bool mipmap) : base (width, height)
		{
			alpha = format != TextureFormat.RGB24;
		}

		// copies a block of the active render texture to (destX, destY)
		public void ReadPixels (Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++) {
				Array.Copy (RenderTexture.active.pixels, (((int)source.y + y) * RenderTexture.active.width + (int)source.x) * 4,
				            pixels, ((destY + y) * width + destX) * 4, (int)source.width * 4);
			}
		}

		public void Apply ()
		{
		}

		public byte[] EncodeToPNG ()
		{
			return PngBuilder.FromBgra32Pixels (pixels, width, height, alpha).Save ();
		}

		/// <summary>
		/// Always returns true here and reads only PNG data through Png.Open, unlike Unity, which
		/// returns false for data it cannot read and also reads JPG.
		/// </summary>
		public bool LoadImage (byte[] data)
		{
			Png png = Png.Open (data);
			width = png.Width;
			height = png.Height;
			pixels = new byte[width * height * 4];
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					Pixel p = png.GetPixel (x, y);
					int i = (y * width + x) * 4;
					pixels [i] = p.B;
					pixels [i + 1] = p.G;
					pixels [i + 2] = p.R;
					pixels [i + 3] = p.A;
				}
			}
			return true;
		}
	}

	public static class Resources
	{
		private static Dictionary<string, Object> build = new Dictionary<string, Object> ();

		// the stand-in's own call (not Unity API): the host puts an object in the build's resources
		public static void add (string path, Object asset)
		{
			build [path] = asset;
		}

		public static Object Load (string path)
		{
			Object asset;
			return build.TryGetValue (path, out asset) ? asset : null;
		}
	}
}
