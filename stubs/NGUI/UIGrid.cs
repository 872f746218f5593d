// Stand-in for NGUI's UIGrid: lays its active children out in one line of cells, cellWidth apart
// left to right or cellHeight apart top to bottom.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// Set to lay the children out again on the next frame.
	public bool repositionNow = false;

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
		int x = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf)
				continue;
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ?
				new Vector3(cellWidth * x, 0f, depth) :
				new Vector3(0f, 0f - cellHeight * x, depth);
			++x;
		}
	}
}
