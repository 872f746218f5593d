// Stand-in for NGUI's UIGrid: lays its children out in cells of cellWidth x cellHeight, left to
// right and top to bottom (or the other way round), maxPerLine to a line.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	// Cells on one line before the next line starts; 0 keeps all on one line.
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// Set to lay the children out again on the next frame.
	public bool repositionNow = false;
	// Children ordered by name instead of by their place in the hierarchy.
	public bool sorted = false;
	public bool hideInactive = true;

	private bool mStarted = false;

	private void Start()
	{
		mStarted = true;
		Reposition();
	}

	private void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// Lays the children out now; before the grid has started, on its start.
	/// </summary>
	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (hideInactive && !child.gameObject.activeSelf)
				continue;
			children.Add(child);
		}
		if (sorted)
			children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int x = 0;
		int y = 0;
		for (int i = 0; i < children.Count; i++)
		{
			Transform t = children[i];
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ?
				new Vector3(cellWidth * x, 0f - cellHeight * y, depth) :
				new Vector3(cellWidth * y, 0f - cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
