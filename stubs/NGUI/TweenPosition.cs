// Stand-in for NGUI's TweenPosition: moves its object's local position from "from" to "to".
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor)
	{
		value = from * (1f - factor) + to * factor;
	}

	/// <summary>
	/// Moves the object from where it is to pos over duration seconds.
	/// </summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		comp.EndIfInstant();
		return comp;
	}
}
