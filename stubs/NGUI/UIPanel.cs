// Stand-in for NGUI's UIPanel: the group of widgets drawn together, with its own alpha, depth and
// clip area offset.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] private float mAlpha = 1f;
	[SerializeField] private int mDepth = 0;
	[SerializeField] private Vector2 mClipOffset = Vector2.zero;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}
}
