// Stand-in for Unity's AudioSource: keeps its clip and settings and whether it is playing; plays
// no sound. A clip that does not loop stops playing once its length has passed in game time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		// The clips PlayOneShot was asked for, in order.
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		bool _playing;
		float _startTime;

		public bool isPlaying
		{
			get
			{
				if (!_playing)
					return false;
				if (loop || clip == null)
					return clip != null;
				return Elapsed() < clip.length;
			}
		}

		public void Play()
		{
			_playing = true;
			_startTime = Time.time;
		}

		public void Stop()
		{
			_playing = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
				oneShots.Add(clip);
		}

		float Elapsed()
		{
			return (Time.time - _startTime) * pitch;
		}
	}
}
