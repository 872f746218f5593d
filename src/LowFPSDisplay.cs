using UnityEngine;
using System.Collections.Generic;
using VelteLix;

/// <summary>
/// Scenery that is only drawn when the game runs fast enough: in low FPS mode its renderers are
/// switched off. RefreshAll applies the current mode to every such object.
/// </summary>
public class LowFPSDisplay : MonoBehaviour
{
	private static List<LowFPSDisplay> _all = new List<LowFPSDisplay>();

	void Awake()
	{
		_all.Add(this);
		Refresh();
	}

	void OnDestroy()
	{
		_all.Remove(this);
	}

	public void Refresh()
	{
		foreach (Renderer ren in GetComponentsInChildren<Renderer>())
		{
			ren.enabled = !GameData.lowFPS;
		}
	}

	public static void RefreshAll()
	{
		foreach (LowFPSDisplay display in _all.ToArray())
		{
			if (display != null)
			{
				display.Refresh();
			}
		}
	}
}
