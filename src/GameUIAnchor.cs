using UnityEngine;

/// <summary>
/// Keeps a UI element at a side or corner of the screen, moved by relativeOffset (UI pixels).
/// refresh places it now; with needUpdate it is placed again every frame.
/// </summary>
public class GameUIAnchor : MonoBehaviour
{
	public enum Side
	{
		Center,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		BottomLeft,
		Left
	}

	/// <summary>
	/// False while a window slides in, so anchors do not pull it back; shared by all anchors.
	/// </summary>
	public static bool start = true;

	public Camera uiCamera;
	public Side side = Side.Center;
	public Vector2 relativeOffset = Vector2.zero;
	public bool needUpdate = false;

	void Start()
	{
		refresh();
	}

	void Update()
	{
		if (needUpdate && start)
		{
			refresh();
		}
	}

	/// <summary>
	/// Places the element from the screen size in UI pixels, measured from the screen centre.
	/// </summary>
	public void refresh()
	{
		float halfW = CommonFunction.ScreenW * 0.5f;
		float halfH = CommonFunction.ScreenH * 0.5f;
		Vector3 pos = new Vector3(relativeOffset.x, relativeOffset.y, transform.localPosition.z);
		switch (side)
		{
			case Side.TopLeft: pos.x -= halfW; pos.y += halfH; break;
			case Side.Top: pos.y += halfH; break;
			case Side.TopRight: pos.x += halfW; pos.y += halfH; break;
			case Side.Right: pos.x += halfW; break;
			case Side.BottomRight: pos.x += halfW; pos.y -= halfH; break;
			case Side.Bottom: pos.y -= halfH; break;
			case Side.BottomLeft: pos.x -= halfW; pos.y -= halfH; break;
			case Side.Left: pos.x -= halfW; break;
		}
		transform.localPosition = pos;
	}
}
