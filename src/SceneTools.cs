using UnityEngine;

/// <summary>
/// 场景工具: loads resources by path and loads scenes.
/// </summary>
public class SceneTools
{
	/// <summary>
	/// The resource at path under Resources, or null when there is none.
	/// </summary>
	public static Object LoadResources(string path)
	{
		return Resources.Load(path);
	}

	public static Object LoadResources(string path, System.Type type)
	{
		return Resources.Load(path, type);
	}

	public static void LoadLevel(string levelName)
	{
		Application.LoadLevel(levelName);
	}

	public static AsyncOperation LoadLevelAsync(string levelName)
	{
		return Application.LoadLevelAsync(levelName);
	}

	public static string loadedLevelName
	{
		get { return Application.loadedLevelName; }
	}
}
