// Stand-in for NGUI's UIScrollView: a clipped panel whose content is dragged by moving the panel
// and shifting its clip area the other way.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// Moves the panel by the amount while its clip area stays in place on screen.
	/// </summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel == null)
			return;
		Vector2 offset = panel.clipOffset;
		offset.x -= relative.x;
		offset.y -= relative.y;
		panel.clipOffset = offset;
	}
}
