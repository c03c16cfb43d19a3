// Stand-in for UnityEngine.Resources (Unity engine): real loading of files from a Resources folder (Resources.RootPath); TextAsset gets the file's text, other asset types are plain named holders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] TextExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".gif", ".bmp" };
		static readonly string[] AudioExtensions = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		public static string RootPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = FindFile(path, systemTypeInstance);
			return file == null ? null : LoadFile(file, systemTypeInstance);
		}

		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(RootPath, path ?? "");
			var result = new List<Object>();
			if (Directory.Exists(dir))
			{
				foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
				{
					if (Accepts(file, systemTypeInstance)) result.Add(LoadFile(file, systemTypeInstance));
				}
			}
			else
			{
				Object single = Load(path, systemTypeInstance);
				if (single != null) result.Add(single);
			}
			return result.ToArray();
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			// This only drops the asset from the cache, so a later Load builds a new holder, while
			// Unity frees the asset's loaded data.
			foreach (var kv in s_cache.Where(kv => ReferenceEquals(kv.Value, assetToUnload)).ToList()) s_cache.Remove(kv.Key);
		}

		/// <summary>
		/// Nothing is unloaded here and the operation is done at once, while Unity unloads
		/// unreferenced assets in the background.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}

		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Object.AllObjects(typeof(T)).Cast<T>().ToArray(); }

		static string FindFile(string path, Type type)
		{
			string full = Path.Combine(RootPath, path ?? "");
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
			{
				if (Path.GetFileNameWithoutExtension(file) == name && Accepts(file, type)) return file;
			}
			return null;
		}

		static bool Accepts(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".meta") return false;
			if (type == typeof(Object)) return true;
			if (typeof(TextAsset).IsAssignableFrom(type)) return TextExtensions.Contains(ext);
			if (type.Name == "Sprite" || type.Name.StartsWith("Texture")) return ImageExtensions.Contains(ext);
			if (type.Name == "AudioClip") return AudioExtensions.Contains(ext);
			return false;
		}

		static Object LoadFile(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (type == typeof(Object)) type = TextExtensions.Contains(ext) ? typeof(TextAsset) : type;
			string key = type.FullName + "|" + Path.GetFullPath(file);
			Object cached;
			if (s_cache.TryGetValue(key, out cached) && cached != null) return cached;
			Object asset;
			if (typeof(TextAsset).IsAssignableFrom(type))
			{
				asset = new TextAsset { text = File.ReadAllText(file) };
			}
			else if (type.IsAbstract || type == typeof(Object))
			{
				// When the requested type is Object, a file with no text extension gives null
				// here, while Unity returns the asset as its own type, such as a texture.
				return null;
			}
			else
			{
				asset = (Object)Activator.CreateInstance(type, true);
			}
			asset.name = Path.GetFileNameWithoutExtension(file);
			s_cache[key] = asset;
			return asset;
		}
	}
}
