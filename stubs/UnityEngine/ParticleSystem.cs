// Stand-in for Unity's ParticleSystem: keeps its settings and whether it is playing; shows no
// particles. A system that does not loop stops playing once its duration has passed in game time.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;

		bool _started;
		bool _playing;
		float _startTime;

		public bool isPlaying
		{
			get
			{
				StartOnAwake();
				return _playing && (loop || time < duration);
			}
		}

		public float time
		{
			get
			{
				StartOnAwake();
				if (!_playing)
					return 0f;
				float t = Time.time - _startTime;
				return loop ? t % duration : Mathf.Min(t, duration);
			}
		}

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			_started = true;
			if (!isPlaying)
				_startTime = Time.time;
			_playing = true;
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Play(false);
		}

		public void Stop()
		{
			Stop(true);
		}

		public void Stop(bool withChildren)
		{
			_started = true;
			_playing = false;
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Stop(false);
		}

		// A system that plays on awake is playing from when it is first looked at, as if the scene had just woken it.
		void StartOnAwake()
		{
			if (_started)
				return;
			_started = true;
			if (playOnAwake)
			{
				_playing = true;
				_startTime = Time.time;
			}
		}

		ParticleSystem[] Children()
		{
			ParticleSystem[] all = gameObject.GetComponentsInChildren<ParticleSystem>(true);
			return System.Array.FindAll(all, p => !ReferenceEquals(p, this));
		}
	}
}
