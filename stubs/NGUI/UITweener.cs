// Stand-in for NGUI's UITweener: the base of NGUI's tweens. While enabled it runs its factor from
// 0 to 1 over duration, on the frame loop, and then switches itself off.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		BounceIn
	}

	public Method method = Method.Linear;
	public float duration = 1f;

	private bool mStarted = false;
	private float mFactor = 0f;

	protected void Start()
	{
		Update();
	}

	protected void Update()
	{
		// NGUI's tweens run on real time, so they go on while the game is paused (timeScale 0).
		float delta = Time.unscaledDeltaTime;
		if (!mStarted)
		{
			// The first frame only starts the clock.
			delta = 0f;
			mStarted = true;
		}
		mFactor += (duration > 0f ? 1f / duration : 1000f) * delta;
		if (duration == 0f || mFactor > 1f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
		}
		else
		{
			Sample(mFactor);
		}
	}

	protected void OnDisable()
	{
		mStarted = false;
	}

	/// <summary>
	/// Puts the tween at the factor, shaped by the method.
	/// </summary>
	private void Sample(float factor)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.BounceIn)
			val = BounceLogic(val);
		OnUpdate(val);
	}

	private static float BounceLogic(float val)
	{
		if (val < 0.363636f)
		{
			val = 7.5625f * val * val;
		}
		else if (val < 0.727272f)
		{
			val -= 0.545454f;
			val = 7.5625f * val * val + 0.75f;
		}
		else if (val < 0.909090f)
		{
			val -= 0.818181f;
			val = 7.5625f * val * val + 0.9375f;
		}
		else
		{
			val -= 0.9545454f;
			val = 7.5625f * val * val + 0.984375f;
		}
		return val;
	}

	protected abstract void OnUpdate(float factor);

	/// <summary>
	/// With no time to run, the tween is put at its end at once and switched off.
	/// </summary>
	protected void EndIfInstant()
	{
		if (duration > 0f)
			return;
		Sample(1f);
		enabled = false;
	}

	/// <summary>
	/// The object's tween of this kind (added when missing), set to play from the start over
	/// duration.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.enabled = true;
		return comp;
	}
}
