// Stand-in for Unity's AnimationState: one clip's playback on an Animation (time, speed, weight, layer).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		internal Animation _owner;
		internal float _targetWeight = 1f;
		internal float _fadeSpeed;
		internal bool _stopWhenFaded;
		WrapMode _wrapMode = WrapMode.Default;

		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public float weight;
		public bool enabled;
		public int layer;

		// Bones the state is limited to (AddMixingTransform); empty means the whole body.
		public readonly List<Transform> mixingTransforms = new List<Transform>();

		public float length
		{
			get { return clip != null ? clip.length : 0f; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		// Set on the state, or else the clip's, or else the Animation's.
		public WrapMode wrapMode
		{
			get
			{
				if (_wrapMode != WrapMode.Default)
					return _wrapMode;
				if (clip != null && clip.wrapMode != WrapMode.Default)
					return clip.wrapMode;
				return _owner != null ? _owner.wrapMode : WrapMode.Default;
			}
			set { _wrapMode = value; }
		}

		public void AddMixingTransform(Transform mix)
		{
			AddMixingTransform(mix, true);
		}

		public void AddMixingTransform(Transform mix, bool recursive)
		{
			if (mix != null && !mixingTransforms.Contains(mix))
				mixingTransforms.Add(mix);
		}

		// Moves the state on by dt of game time: time by speed, weight toward its fade target; a state
		// that plays once stops and rewinds at its end.
		internal void Advance(float dt)
		{
			if (!enabled)
				return;
			time += dt * speed;
			if (_fadeSpeed > 0f)
			{
				weight = Mathf.MoveTowards(weight, _targetWeight, _fadeSpeed * dt);
				if (weight == _targetWeight)
				{
					_fadeSpeed = 0f;
					if (_stopWhenFaded && weight == 0f)
						Halt();
				}
			}
			WrapMode mode = wrapMode;
			if ((mode == WrapMode.Default || mode == WrapMode.Once) && (speed >= 0f ? time >= length : time <= 0f))
				Halt();
		}

		internal void Halt()
		{
			enabled = false;
			time = 0f;
			_fadeSpeed = 0f;
			_stopWhenFaded = false;
		}

		internal void FadeTo(float target, float fadeLength, bool stopWhenFaded)
		{
			_targetWeight = target;
			_stopWhenFaded = stopWhenFaded;
			if (fadeLength <= 0f)
			{
				weight = target;
				_fadeSpeed = 0f;
				if (stopWhenFaded && target == 0f)
					Halt();
			}
			else
			{
				_fadeSpeed = Mathf.Abs(target - weight) / fadeLength;
				if (_fadeSpeed == 0f && stopWhenFaded && target == 0f)
					Halt();
			}
		}
	}
}
