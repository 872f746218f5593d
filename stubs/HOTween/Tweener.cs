// Stand-in for HOTween's Tweener: moves named Vector3 properties of one target (a Transform's
// position, localScale...) from their values at its start to the end values, frame by frame, with
// the ease, loops and delay of its TweenParms.
using System;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener : ABSTweenComponent
	{
		private readonly object _target;
		private readonly TweenParms _parms;
		private readonly PropertyInfo[] _members;
		private readonly Vector3[] _startValues;
		private float _duration;
		private bool _started;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			_target = target;
			_duration = duration;
			_parms = parms;
			_members = new PropertyInfo[parms.props.Count];
			_startValues = new Vector3[parms.props.Count];
			Type type = target.GetType();
			for (int i = 0; i < parms.props.Count; i++)
			{
				string name = parms.props[i].Key;
				// Only public properties are looked up here; HOTween also tweens fields.
				PropertyInfo member = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
				if (member == null)
					throw new ArgumentException("HOTween: " + type.Name + " has no property named " + name);
				_members[i] = member;
			}
		}

		internal override float fullDuration
		{
			get { return _parms.delay + _duration * _parms.loops; }
		}

		internal override bool Advance(float deltaTime)
		{
			UnityEngine.Object unityTarget = _target as UnityEngine.Object;
			if (_target is UnityEngine.Object && unityTarget == null)
			{
				// The target was destroyed: the tween dies without completing.
				isComplete = true;
				return true;
			}
			elapsed += deltaTime;
			if (elapsed < _parms.delay)
				return false;
			if (!_started)
			{
				_started = true;
				for (int i = 0; i < _members.Length; i++)
				{
					_startValues[i] = (Vector3)_members[i].GetValue(_target, null);
				}
				if (_parms.speedBased)
				{
					// The duration given was a speed: units per second along the first property.
					float distance = Vector3.Distance(_startValues[0], (Vector3)_parms.props[0].Value);
					_duration = _duration > 0 ? distance / _duration : 0;
				}
			}
			float time = elapsed - _parms.delay;
			bool completed = _duration <= 0 || time >= _duration * _parms.loops;
			int loop;
			float factor;
			if (completed)
			{
				loop = Math.Max(_parms.loops, 1) - 1;
				factor = 1;
			}
			else
			{
				loop = (int)(time / _duration);
				factor = (time - loop * _duration) / _duration;
			}
			float eased = Ease(_parms.easeType, factor);
			if (loop % 2 == 1)
				eased = 1 - eased;
			for (int i = 0; i < _members.Length; i++)
			{
				Vector3 end = (Vector3)_parms.props[i].Value;
				_members[i].SetValue(_target, _startValues[i] + (end - _startValues[i]) * eased, null);
			}
			if (!completed)
				return false;
			Complete();
			return true;
		}

		private static float Ease(EaseType easeType, float t)
		{
			switch (easeType)
			{
				case EaseType.EaseOutCubic:
					return 1 - (1 - t) * (1 - t) * (1 - t);
				case EaseType.EaseOutBounce:
					if (t < 1 / 2.75f)
						return 7.5625f * t * t;
					if (t < 2 / 2.75f)
					{
						t -= 1.5f / 2.75f;
						return 7.5625f * t * t + 0.75f;
					}
					if (t < 2.5f / 2.75f)
					{
						t -= 2.25f / 2.75f;
						return 7.5625f * t * t + 0.9375f;
					}
					t -= 2.625f / 2.75f;
					return 7.5625f * t * t + 0.984375f;
				// Ease types other than the two above fall back to EaseOutQuad here; HOTween
				// implements each of its ease types.
				default:
					// EaseOutQuad.
					return 1 - (1 - t) * (1 - t);
			}
		}
	}
}
