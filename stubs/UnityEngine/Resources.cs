// Stand-in for the Unity engine: Resources (assets loaded by file extension from the Resources folder beside the assembly), ResourceRequest and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] sExtensions = { ".txt", ".bytes", ".csv", ".mat", ".png", ".jpg", ".prefab", ".wav", ".ogg" };
		// Each asset is made once and then shared, as in Unity.
		static readonly Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		// The first file path.<ext> whose asset is of the type asked for; null when there is none.
		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (string ext in sExtensions)
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (!File.Exists(file))
					continue;
				if (!sAssets.TryGetValue(file, out Object asset))
					sAssets[file] = asset = Create(file, ext, Path.GetFileName(path));
				if (systemTypeInstance.IsInstanceOfType(asset))
					return asset;
			}
			return null;
		}

		// Loads at once; a coroutine yielding the request resumes on the next frame.
		public static ResourceRequest LoadAsync(string path) => new ResourceRequest { asset = Load(path) };

		// Art is a placeholder: blank materials and textures, silent clips, prefabs with an empty mesh.
		static Object Create(string file, string ext, string name)
		{
			Object asset = ext switch
			{
				".mat" => Mat(file),
				".png" or ".jpg" => new Texture2D(1, 1),
				".prefab" => Prefab(name),
				".wav" or ".ogg" => AudioClip.Create(name, 0, 1, 44100, false),
				_ => new TextAsset(File.ReadAllBytes(file))
			};
			asset.name = name;
			return asset;
		}

		// A blank material; each line of its file names a texture property it holds (a blank texture), as a material asset's slots.
		static Material Mat(string file)
		{
			Material material = new Material(Shader.Find("Standard"));
			foreach (string property in File.ReadAllLines(file))
				if (property.Trim().Length > 0)
					material.SetTexture(property.Trim(), new Texture2D(1, 1));
			return material;
		}

		// An active object kept out of the scene, as a prefab asset is: it gets no messages and no query finds it; Instantiate puts copies in the scene.
		static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.AddComponent<MeshFilter>().sharedMesh = new Mesh();
			prefab.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = name };
			EngineLoop.objects.Remove(prefab);
			EngineLoop.components.RemoveAll(c => c.gameObject == prefab);
			return prefab;
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class TextAsset : Object
	{
		readonly byte[] mBytes;

		internal TextAsset(byte[] bytes) => mBytes = bytes;

		public byte[] bytes => mBytes;
		// UTF-8 unless a byte order mark says otherwise.
		public string text => new StreamReader(new MemoryStream(mBytes)).ReadToEnd();
	}
}
