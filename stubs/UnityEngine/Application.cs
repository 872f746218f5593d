// Stand-in for Unity's Application: level loading through the scene builders the host registered,
// the data folder, and what the player reports about the device (values the host sets on EngineHost).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;
		public static bool runInBackground;

		public static string persistentDataPath
		{
			get { return EngineHost.DataPath; }
		}

		public static string dataPath
		{
			get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(dataPath, "StreamingAssets"); }
		}

		public static string version
		{
			get { return "1.0"; }
		}

		public static RuntimePlatform platform
		{
			get { return EngineHost.Platform; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static NetworkReachability internetReachability
		{
			get { return EngineHost.InternetReachability; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return EngineHost.SystemLanguage; }
		}

		public static string loadedLevelName
		{
			get { return EngineHost._loadedLevelName; }
		}

		public static int loadedLevel
		{
			get { return EngineHost._loadedLevel; }
		}

		public static int levelCount
		{
			get { return EngineHost.SceneNames.Count; }
		}

		// Loads at the end of the current frame (at once when no frame is running).
		public static void LoadLevel(string name)
		{
			EngineHost.RequestLoadLevel(name, false);
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(EngineHost.SceneName(index));
		}

		public static void LoadLevelAdditive(string name)
		{
			EngineHost.RequestLoadLevel(name, true);
		}

		// Loads at the start of the next frame; the operation is done from then on.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			return EngineHost.RequestLoadLevelAsync(name);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return LoadLevelAsync(EngineHost.SceneName(index));
		}

		// Tells the scripts (OnApplicationQuit) and the host (EngineHost.QuitRequested).
		public static void Quit()
		{
			if (EngineHost.QuitRequested)
				return;
			EngineHost.SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
			EngineHost.QuitRequested = true;
		}

		// Nothing opens a browser here: the address is kept in EngineHost.OpenedUrls.
		public static void OpenURL(string url)
		{
			EngineHost.OpenedUrls.Add(url);
			Debug.Log("OpenURL: " + url);
		}
	}
}
