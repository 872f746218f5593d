// Stand-in for NGUI's UIWidget: the base of what NGUI draws (sprites, labels, textures). It keeps
// its colour, depth, size and pivot; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = Mathf.Max(2, value); }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = Mathf.Max(2, value); }
	}

	public Vector2 localSize
	{
		get { return new Vector2(mWidth, mHeight); }
	}

	/// <summary>
	/// Sizes the widget to the target's widget, or to the screen when the target is a camera,
	/// widened by the offsets of its left, bottom, right and top sides.
	/// </summary>
	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		if (go == null)
			return;
		UIWidget target = go.GetComponent<UIWidget>();
		float targetWidth;
		float targetHeight;
		if (target != null)
		{
			targetWidth = target.width;
			targetHeight = target.height;
		}
		else if (go.GetComponent<Camera>() != null)
		{
			targetWidth = Screen.width;
			targetHeight = Screen.height;
		}
		else
		{
			return;
		}
		width = Mathf.RoundToInt(targetWidth - left + right);
		height = Mathf.RoundToInt(targetHeight - bottom + top);
	}

	/// <summary>
	/// Puts the widget on the layer of the panel above it.
	/// </summary>
	public void CheckLayer()
	{
		UIPanel panel = GetComponentInParent<UIPanel>();
		if (panel != null && panel.gameObject.layer != gameObject.layer)
			gameObject.layer = panel.gameObject.layer;
	}

	/// <summary>
	/// Puts the widget on whole pixels: the position rounded, the scale back to 1.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3(Mathf.Sign(scale.x), Mathf.Sign(scale.y), 1f);
	}
}
