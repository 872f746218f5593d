using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Finds the active objects with a tag. Searches within the same moment are answered from a cache
/// unless a refresh is asked for, so callers polling often should skip objects that have been
/// deactivated meanwhile.
/// </summary>
public class FindTag
{
	private static FindTag _instance;

	public static FindTag instance
	{
		get {
			if (_instance == null)
			{
				_instance = new FindTag();
			}
			return _instance;
		}
	}

	private Dictionary<string, GameObject[]> _cache = new Dictionary<string, GameObject[]>();
	private Dictionary<string, float> _cacheTime = new Dictionary<string, float>();

	/// <summary>
	/// All active objects with the tag; with refresh false a search made at the same time is reused.
	/// </summary>
	public GameObject[] finds(string tag, bool refresh = true)
	{
		GameObject[] found;
		float time;
		if (!refresh && _cache.TryGetValue(tag, out found) && _cacheTime.TryGetValue(tag, out time) && time == Time.time)
		{
			return found;
		}
		found = GameObject.FindGameObjectsWithTag(tag);
		_cache[tag] = found;
		_cacheTime[tag] = Time.time;
		return found;
	}

	/// <summary>
	/// The first active object with the tag, or null.
	/// </summary>
	public GameObject find(string tag)
	{
		GameObject[] found = finds(tag, true);
		return found.Length > 0 ? found[0] : null;
	}
}
