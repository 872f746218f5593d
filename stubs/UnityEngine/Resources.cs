// Stand-in for Unity's Resources: loads assets by path from the folder EngineHost.ResourcesPath.
// Text files (.txt .xml .json .bytes .csv ...) become TextAssets; "path.prefab" (a JSON object tree,
// see PrefabLoader) becomes a GameObject; art files (.png .wav .mat ...) or paths listed in the
// folder's "art.txt" become blank placeholder objects named after the path (a .anim clip keeps its
// m_WrapMode); anything else is null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] TextExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml" };
		static readonly string[] ArtExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".mat", ".wav", ".ogg", ".mp3", ".fbx", ".anim", ".controller", ".asset", ".shader", ".ttf", ".fontsettings" };

		static readonly Dictionary<string, List<Object>> _cache = new Dictionary<string, List<Object>>();
		static HashSet<string> _artIndex;
		static string _artIndexFolder;

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path))
				return null;
			Type type = systemTypeInstance ?? typeof(Object);
			path = path.Replace('\\', '/').Trim('/');
			string key = path.ToLowerInvariant();
			List<Object> assets;
			if (!_cache.TryGetValue(key, out assets))
				_cache[key] = assets = new List<Object>();
			assets.RemoveAll(a => !a);
			foreach (Object asset in assets)
			{
				if (type.IsInstanceOfType(asset))
					return asset;
				if (asset is GameObject && typeof(Component).IsAssignableFrom(type))
					return ((GameObject)asset).GetComponent(type);
			}
			Object loaded = LoadUncached(path, type);
			if (loaded is Component)
				loaded = ((Component)loaded).gameObject;
			if (loaded == null)
				return null;
			assets.Add(loaded);
			if (loaded is GameObject && typeof(Component).IsAssignableFrom(type))
				return ((GameObject)loaded).GetComponent(type);
			return loaded;
		}

		static Object LoadUncached(string path, Type type)
		{
			string file;
			bool wantsObject = type == typeof(Object);
			if (wantsObject || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				file = FindFile(path, ".prefab");
				if (file != null)
				{
					GameObject prefab = PrefabLoader.Load(file, path);
					if (prefab == null || type == typeof(GameObject) || wantsObject)
						return prefab;
					return prefab.GetComponent(type);
				}
			}
			if (wantsObject || type == typeof(TextAsset))
			{
				foreach (string ext in TextExtensions)
				{
					file = FindFile(path, ext);
					if (file != null)
					{
						TextAsset asset = new TextAsset(File.ReadAllBytes(file));
						asset.name = Path.GetFileName(path);
						return asset;
					}
				}
				if (type == typeof(TextAsset))
					return null;
			}
			foreach (string ext in ArtExtensions)
			{
				file = FindFile(path, ext);
				if (file != null)
					return ClipSettings(Placeholder(path, type, ext), file);
			}
			if (ArtIndex().Contains(path.ToLowerInvariant()))
				return Placeholder(path, type, null);
			return null;
		}

		// Art carries no data here: an empty object of the asked type (or the type the file's kind suggests).
		static Object Placeholder(string path, Type type, string ext)
		{
			Type made = type;
			if (made == typeof(Object))
			{
				string guess = null;
				switch (ext)
				{
					case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": guess = "UnityEngine.Texture2D"; break;
					case ".wav": case ".ogg": case ".mp3": guess = "UnityEngine.AudioClip"; break;
					case ".mat": guess = "UnityEngine.Material"; break;
					case ".anim": guess = "UnityEngine.AnimationClip"; break;
					case ".ttf": case ".fontsettings": guess = "UnityEngine.Font"; break;
					case ".fbx": guess = "UnityEngine.GameObject"; break;
				}
				if (guess != null)
					made = EngineHost.FindType(guess) ?? made;
			}
			if (made.IsAbstract || typeof(Component).IsAssignableFrom(made))
				return null;
			string name = Path.GetFileName(path);
			if (made == typeof(GameObject))
			{
				EngineHost._buildingAsset++;
				try
				{
					return new GameObject(name);
				}
				finally
				{
					EngineHost._buildingAsset--;
				}
			}
			Object obj = (Object)Cloner.New(made);
			if (obj._instanceId == 0)
				obj._instanceId = Object.NewId();
			obj.name = name;
			return obj;
		}

		// A clip asset (.anim, Unity's text form) keeps the one setting the game reads off it: its wrap mode.
		static Object ClipSettings(Object asset, string file)
		{
			AnimationClip clip = asset as AnimationClip;
			if (clip == null || !file.EndsWith(".anim", StringComparison.OrdinalIgnoreCase))
				return asset;
			foreach (string line in File.ReadAllLines(file))
				if (line.Trim().StartsWith("m_WrapMode:"))
					clip.wrapMode = (WrapMode)int.Parse(line.Trim().Substring("m_WrapMode:".Length).Trim());
			return clip;
		}

		static HashSet<string> ArtIndex()
		{
			string folder = EngineHost.ResourcesPath;
			if (_artIndex != null && _artIndexFolder == folder)
				return _artIndex;
			_artIndexFolder = folder;
			_artIndex = new HashSet<string>();
			string file = Path.Combine(folder, "art.txt");
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					string entry = line.Trim();
					if (entry.Length > 0 && !entry.StartsWith("#"))
						_artIndex.Add(entry.Replace('\\', '/').Trim('/').ToLowerInvariant());
				}
			}
			return _artIndex;
		}

		// Finds path+ext under the resources folder; like Unity, letter case does not matter.
		static string FindFile(string path, string ext)
		{
			string exact = Path.Combine(EngineHost.ResourcesPath, path + ext);
			if (File.Exists(exact))
				return exact;
			string current = EngineHost.ResourcesPath;
			if (!Directory.Exists(current))
				return null;
			string[] parts = (path + ext).Split('/');
			for (int i = 0; i < parts.Length; i++)
			{
				bool last = i == parts.Length - 1;
				IEnumerable<string> entries = last ? Directory.GetFiles(current) : Directory.GetDirectories(current);
				string match = entries.FirstOrDefault(e => string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase));
				if (match == null)
					return null;
				current = match;
			}
			return current;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Nothing is unloaded, and the returned operation is already done. Unity's call frees
			// assets that nothing references and finishes over later frames.
			AsyncOperation op = new AsyncOperation();
			op._isDone = true;
			return op;
		}

		internal static void ClearCache()
		{
			_cache.Clear();
			_artIndex = null;
		}
	}
}
