// Stand-in for Unity's Application: level loading through the scene builders the host registered,
// the data folder, and what the player reports about the device (values the host sets on EngineHost).

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath
		{
			get { return EngineHost.DataPath; }
		}

		public static RuntimePlatform platform
		{
			get { return EngineHost.Platform; }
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

		// Loads at the end of the current frame (at once when no frame is running).
		public static void LoadLevel(string name)
		{
			EngineHost.RequestLoadLevel(name);
		}

		// Loads at the start of the next frame; the operation is done from then on.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			return EngineHost.RequestLoadLevelAsync(name);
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
