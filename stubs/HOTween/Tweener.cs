// Stand-in for HOTween's Tweener: moves named fields or properties of one target (Transform's
// position, localScale... included) from their values at its start to the end values, frame by
// frame, with the ease, loops and delay of its TweenParms.
using System;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener : ABSTweenComponent
	{
		private readonly object _target;
		private readonly TweenParms _parms;
		private readonly MemberInfo[] _members;
		private readonly object[] _startValues;
		private float _duration;
		private bool _started;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			_target = target;
			_duration = duration;
			_parms = parms;
			onComplete = parms.onComplete;
			_members = new MemberInfo[parms.props.Count];
			_startValues = new object[parms.props.Count];
			Type type = target.GetType();
			for (int i = 0; i < parms.props.Count; i++)
			{
				string name = parms.props[i].Key;
				MemberInfo member = type.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (member == null)
					member = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (member == null)
					throw new ArgumentException("HOTween: " + type.Name + " has no field or property named " + name);
				_members[i] = member;
			}
		}

		internal override float fullDuration
		{
			get { return _parms.delay + (_parms.loops < 0 ? 0 : _duration * _parms.loops); }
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
					_startValues[i] = GetValue(_members[i]);
				}
				if (_parms.speedBased)
				{
					// The duration given was a speed: units per second along the first property.
					float distance = Distance(_startValues[0], _parms.props[0].Value);
					_duration = _duration > 0 ? distance / _duration : 0;
				}
			}
			float time = elapsed - _parms.delay;
			bool completed = _duration <= 0 || (_parms.loops >= 0 && time >= _duration * _parms.loops);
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
			float eased;
			if (_parms.loopType == LoopType.Restart || loop % 2 == 0)
				eased = Ease(_parms.easeType, factor);
			else if (_parms.loopType == LoopType.Yoyo)
				eased = Ease(_parms.easeType, 1 - factor);
			else
				eased = 1 - Ease(_parms.easeType, factor);
			for (int i = 0; i < _members.Length; i++)
			{
				SetValue(_members[i], Lerp(_startValues[i], _parms.props[i].Value, eased));
			}
			if (!completed)
				return false;
			Complete();
			return true;
		}

		private object GetValue(MemberInfo member)
		{
			PropertyInfo property = member as PropertyInfo;
			if (property != null)
				return property.GetValue(_target, null);
			return ((FieldInfo)member).GetValue(_target);
		}

		private void SetValue(MemberInfo member, object value)
		{
			PropertyInfo property = member as PropertyInfo;
			if (property != null)
				property.SetValue(_target, value, null);
			else
				((FieldInfo)member).SetValue(_target, value);
		}

		private static object Lerp(object from, object to, float t)
		{
			if (to is Vector3)
			{
				Vector3 a = (Vector3)from, b = (Vector3)to;
				return a + (b - a) * t;
			}
			if (to is Vector2)
			{
				Vector2 a = (Vector2)from, b = (Vector2)to;
				return a + (b - a) * t;
			}
			if (to is Color)
			{
				Color a = (Color)from, b = (Color)to;
				return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
			}
			float fa = Convert.ToSingle(from), fb = Convert.ToSingle(to);
			float value = fa + (fb - fa) * t;
			if (from is int)
				return (int)Math.Round(value);
			return value;
		}

		private static float Distance(object from, object to)
		{
			if (to is Vector3)
				return Vector3.Distance((Vector3)from, (Vector3)to);
			if (to is Vector2)
				return Vector2.Distance((Vector2)from, (Vector2)to);
			return Math.Abs(Convert.ToSingle(to) - Convert.ToSingle(from));
		}

		private static float Ease(EaseType easeType, float t)
		{
			switch (easeType)
			{
				case EaseType.EaseOutQuad:
					return 1 - (1 - t) * (1 - t);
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
				default:
					return t;
			}
		}
	}
}
