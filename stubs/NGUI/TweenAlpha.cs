// Stand-in for NGUI's TweenAlpha: fades the widget or panel on its object (or, when it has none,
// the first one below it) from "from" to "to".
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private bool mCached = false;
	private UIWidget mWidget;
	private UIPanel mPanel;
	private float mAlpha = 1f;

	private void Cache()
	{
		mCached = true;
		mWidget = GetComponent<UIWidget>();
		if (mWidget != null)
			return;
		mPanel = GetComponent<UIPanel>();
		if (mPanel != null)
			return;
		mWidget = GetComponentInChildren<UIWidget>();
		if (mWidget == null)
			mPanel = GetComponentInChildren<UIPanel>();
	}

	public float value
	{
		get
		{
			if (!mCached)
				Cache();
			if (mWidget != null)
				return mWidget.alpha;
			if (mPanel != null)
				return mPanel.alpha;
			return mAlpha;
		}
		set
		{
			if (!mCached)
				Cache();
			if (mWidget != null)
				mWidget.alpha = value;
			else if (mPanel != null)
				mPanel.alpha = value;
			else
				mAlpha = value;
		}
	}

	protected override void OnUpdate(float factor)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	/// <summary>
	/// Fades the object from its alpha now to alpha over duration seconds.
	/// </summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		comp.EndIfInstant();
		return comp;
	}
}
