// Stand-in for the Unity engine: Material (properties kept by name), Shader (found by name), Texture and Texture2D (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> mProperties;

		public Shader shader { get; set; }

		public Material(Shader shader)
		{
			this.shader = shader;
			mProperties = new Dictionary<string, object>();
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			mProperties = new Dictionary<string, object>(source.mProperties);
		}

		// A property never set reads as zero, or null for a texture.
		T Get<T>(string name) => mProperties.TryGetValue(name, out object v) && v is T t ? t : default;

		public void SetFloat(string name, float value) => mProperties[name] = value;
		public float GetFloat(string name) => Get<float>(name);
		public void SetColor(string name, Color value) => mProperties[name] = value;
		public Color GetColor(string name) => Get<Color>(name);
		public void SetVector(string name, Vector4 value) => mProperties[name] = value;
		public Vector4 GetVector(string name) => Get<Vector4>(name);
		public void SetTexture(string name, Texture value) => mProperties[name] = value;
		public Texture GetTexture(string name) => Get<Texture>(name);
		public Texture mainTexture { set => SetTexture("_MainTex", value); }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

		Shader() { }

		// Any name is found; the same name gives the same shader.
		public static Shader Find(string name)
		{
			if (!sShaders.TryGetValue(name, out Shader shader))
				sShaders[name] = shader = new Shader { name = name };
			return shader;
		}

		// Keywords only choose shader variants for drawing.
		public static void EnableKeyword(string keyword) { }
		public static void DisableKeyword(string keyword) { }
	}

	public class Texture : Object
	{
		public float mipMapBias { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}
}
