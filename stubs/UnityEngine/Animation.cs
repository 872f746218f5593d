// Stand-in for Unity's legacy Animation: plays, fades and stops its clips' states. Nothing moves;
// each frame the playing states' time and fading weights advance with the game clock, and a state
// that plays once stops at its end.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		// The clips the Animation holds (the Animations list of the inspector).
		public AnimationClip[] animations = new AnimationClip[0];
		public bool playAutomatically = true;

		WrapMode _wrapMode = WrapMode.Default;
		List<AnimationState> _states;
		bool _begun;

		static Animation()
		{
			EngineHost.FrameHooks.Add(AdvanceAll);
		}

		public WrapMode wrapMode
		{
			get { return _wrapMode; }
			set
			{
				_wrapMode = value;
				foreach (AnimationState s in States())
					s.wrapMode = value;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in States())
					if (s.name == name)
						return s;
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States())
					if (s.enabled)
						return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s != null ? s.clip : null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null)
				return;
			AnimationState s = this[newName];
			if (s == null)
			{
				s = new AnimationState();
				s._owner = this;
				s.name = newName;
				States().Add(s);
			}
			s.clip = clip;
		}

		public bool Play()
		{
			return clip != null && Play(clip.name, PlayMode.StopSameLayer);
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		// Starts the state at full weight and stops the others (of its layer or all); a state already
		// playing goes on from where it is.
		public bool Play(string animation, PlayMode mode)
		{
			_begun = true;
			AnimationState target = this[animation];
			if (target == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in States())
				if (s != target && (mode == PlayMode.StopAll || s.layer == target.layer))
					s.Halt();
			target.enabled = true;
			target.FadeTo(1f, 0f, false);
			return true;
		}

		public void CrossFade(string animation)
		{
			CrossFade(animation, 0.3f, PlayMode.StopSameLayer);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			CrossFade(animation, fadeLength, PlayMode.StopSameLayer);
		}

		// Fades the state in over fadeLength seconds and the others (of its layer or all) out, stopping them when faded.
		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			_begun = true;
			AnimationState target = this[animation];
			if (target == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return;
			}
			foreach (AnimationState s in States())
				if (s != target && s.enabled && (mode == PlayMode.StopAll || s.layer == target.layer))
					s.FadeTo(0f, fadeLength, true);
			Begin(target);
			target.FadeTo(1f, fadeLength, false);
		}

		public void Blend(string animation, float targetWeight)
		{
			Blend(animation, targetWeight, 0.3f);
		}

		// Fades the state's weight to targetWeight over fadeLength seconds; the others are left alone.
		// Blending a state that is not playing down to nothing leaves it stopped.
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			_begun = true;
			AnimationState target = this[animation];
			if (target == null || (!target.enabled && targetWeight <= 0f))
				return;
			Begin(target);
			target.FadeTo(targetWeight, fadeLength, false);
		}

		public void Stop()
		{
			_begun = true;
			foreach (AnimationState s in States())
				s.Halt();
		}

		public void Stop(string name)
		{
			_begun = true;
			AnimationState s = this[name];
			if (s != null)
				s.Halt();
		}

		// Gives the playing states of the layer the same normalized time as the first of them.
		public void SyncLayer(int layer)
		{
			float? at = null;
			foreach (AnimationState s in States())
			{
				if (!s.enabled || s.layer != layer)
					continue;
				if (at == null)
					at = s.normalizedTime;
				else
					s.normalizedTime = at.Value;
			}
		}

		static void Begin(AnimationState s)
		{
			if (s.enabled)
				return;
			s.enabled = true;
			s.time = s.speed < 0f ? s.length : 0f;
			s.weight = 0f;
		}

		List<AnimationState> States()
		{
			if (_states != null)
				return _states;
			_states = new List<AnimationState>();
			if (clip != null)
				AddClip(clip, clip.name);
			if (animations != null)
				foreach (AnimationClip c in animations)
					if (c != null && this[c.name] == null)
						AddClip(c, c.name);
			return _states;
		}

		static void AdvanceAll()
		{
			float dt = Time.deltaTime;
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Animation a in go.GetComponents<Animation>())
				{
					if (!a.enabled)
						continue;
					if (!a._begun)
					{
						a._begun = true;
						if (a.playAutomatically && a.clip != null)
							a.Play();
					}
					foreach (AnimationState s in a.States().ToArray())
						s.Advance(dt);
				}
			}
		}
	}
}
