// Stand-in for Unity's Resources and TextAsset: text assets are the files under src/Resources
// (copied beside the program), GameObjects come from the start's prefab registry, and any other
// asset (audio, texture, font, material) is a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data = new byte[0];
		public TextAsset() { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
		public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return data; } }
		public override string ToString() { return text; }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		static readonly string[] textEndings = { ".json", ".txt", ".bytes" };

		static TextAsset LoadText(string path)
		{
			foreach (string ending in textEndings)
			{
				string file = Path.Combine(Engine.resourcesPath, path + ending);
				if (File.Exists(file)) return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
			}
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			GameObject prefab = Engine.Prefab(path);
			if (prefab != null)
			{
				if (type.IsAssignableFrom(typeof(GameObject))) return prefab;
				if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
			}
			if (type == typeof(TextAsset) || type == typeof(Object)) return LoadText(path);
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;
			// Any other type gives a blank placeholder even when nothing exists at the path, where
			// Unity returns null.
			return Engine.Placeholder(type, path);
		}
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		/// <summary>
		/// The asset is loaded at once inside this call, where Unity loads it in the background
		/// over later frames.
		/// </summary>
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type) }; }

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type type)
		{
			string folder = path.TrimEnd('/') + "/";
			List<Object> found = new List<Object>();
			foreach (string p in Engine.PrefabPaths.Where(p => p.StartsWith(folder, StringComparison.OrdinalIgnoreCase) && p.IndexOf('/', folder.Length) < 0).OrderBy(p => p).ToArray())
			{
				Object o = Load(p, type);
				if (o != null) found.Add(o);
			}
			string dir = Path.Combine(Engine.resourcesPath, path);
			if ((type == typeof(Object) || type == typeof(TextAsset)) && Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir).OrderBy(f => f))
					found.Add(new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file)));
			return found.ToArray();
		}
		/// <summary>
		/// Empty here; Unity frees the asset's loaded data.
		/// </summary>
		public static void UnloadAsset(Object asset) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
