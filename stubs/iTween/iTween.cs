// Stand-in for iTween: tweens added to a GameObject as iTween components (move, scale, colour,
// fade, shake). Each waits its delay, runs on the frame loop, and when done sends its oncomplete
// message to its object and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad,
		easeOutExpo
	}

	private string _type;
	private Hashtable _args;
	private float _time;
	private float _delay;
	private EaseType _easeType;
	private float _elapsed;
	private bool _started;
	private Vector3 _fromVector;
	private Vector3 _toVector;
	private Color _fromColor;
	private Color _toColor;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		// An odd count silently drops the last key here; iTween logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args);
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Launch(target, "shake", Hash("amount", amount, "time", time));
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		ColorTo(target, Hash("a", alpha, "time", time));
	}

	/// <summary>
	/// Tweens the colour of the object's and its children's renderer material to the "r", "g",
	/// "b", "a" parts given (the others stay).
	/// </summary>
	public static void ColorTo(GameObject target, Hashtable args)
	{
		foreach (Transform child in target.transform)
		{
			ColorTo(child.gameObject, args);
		}
		Launch(target, "color", args);
	}

	public static void Stop(GameObject target)
	{
		iTween[] tweens = target.GetComponents<iTween>();
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].Dispose();
		}
	}

	public static void Stop(GameObject target, bool includechildren)
	{
		Stop(target);
		if (!includechildren)
			return;
		foreach (Transform child in target.transform)
		{
			Stop(child.gameObject, true);
		}
	}

	private static void Launch(GameObject target, string type, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween._type = type;
		tween._args = args;
		tween._time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween._delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		// A string ease name throws InvalidCastException here; iTween parses such a name and falls
		// back to its default.
		tween._easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
	}

	private void Dispose()
	{
		_type = null;
		Destroy(this);
	}

	private void TweenStart()
	{
		_started = true;
		// A tween of the same kind already running on the object gives way to this one.
		iTween[] tweens = GetComponents<iTween>();
		for (int i = 0; i < tweens.Length; i++)
		{
			// iTween instead disposes the new tween when a running one of the same kind has
			// identical arguments; here the older one always goes.
			if (tweens[i] != this && tweens[i]._started && tweens[i]._type == _type)
				tweens[i].Dispose();
		}
		switch (_type)
		{
			case "move":
				_fromVector = transform.position;
				_toVector = (Vector3)_args["position"];
				break;
			case "scale":
				_fromVector = transform.localScale;
				_toVector = (Vector3)_args["scale"];
				break;
			case "shake":
				_fromVector = transform.position;
				_toVector = (Vector3)_args["amount"];
				break;
			case "color":
				_fromColor = renderer != null ? renderer.material.color : Color.white;
				_toColor = _fromColor;
				if (_args.Contains("r"))
					_toColor.r = Convert.ToSingle(_args["r"]);
				if (_args.Contains("g"))
					_toColor.g = Convert.ToSingle(_args["g"]);
				if (_args.Contains("b"))
					_toColor.b = Convert.ToSingle(_args["b"]);
				if (_args.Contains("a"))
					_toColor.a = Convert.ToSingle(_args["a"]);
				break;
		}
	}

	protected void Update()
	{
		if (_type == null)
			return;
		_elapsed += Time.deltaTime;
		if (_elapsed < _delay)
			return;
		if (!_started)
			TweenStart();
		float percentage = _time > 0 ? Mathf.Clamp01((_elapsed - _delay) / _time) : 1f;
		Apply(percentage);
		if (percentage < 1f)
			return;
		// iTween's oncompletetarget key, which sends this message to another object, is ignored
		// here.
		string oncomplete = _args["oncomplete"] as string;
		object completeParams = _args["oncompleteparams"];
		Dispose();
		if (!string.IsNullOrEmpty(oncomplete))
		{
			if (completeParams != null)
				SendMessage(oncomplete, completeParams, SendMessageOptions.DontRequireReceiver);
			else
				SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void Apply(float percentage)
	{
		float eased = Ease(percentage);
		switch (_type)
		{
			case "move":
				transform.position = _fromVector + (_toVector - _fromVector) * eased;
				break;
			case "scale":
				transform.localScale = _fromVector + (_toVector - _fromVector) * eased;
				break;
			case "shake":
				// Random offsets up to the amount, shrinking to nothing; back in place at the end.
				if (percentage < 1f)
				{
					float left = 1f - percentage;
					transform.position = _fromVector + new Vector3(UnityEngine.Random.Range(-_toVector.x, _toVector.x),
						UnityEngine.Random.Range(-_toVector.y, _toVector.y), UnityEngine.Random.Range(-_toVector.z, _toVector.z)) * left;
				}
				else
				{
					transform.position = _fromVector;
				}
				break;
			case "color":
				if (renderer != null)
					renderer.material.color = Color.Lerp(_fromColor, _toColor, eased);
				break;
		}
	}

	private float Ease(float t)
	{
		if (_easeType == EaseType.easeInQuad)
			return t * t;
		return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
	}
}
