using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 音效播放器: the sound of a window or an effect, played when it shows and stopped when it
	/// hides.
	/// </summary>
	public class AudioPlayer : MonoBehaviour
	{
		public AudioClip clip;
		public bool loop = false;

		private AudioSource _source;

		/// <summary>
		/// The AudioPlayer on go, or null when it has none.
		/// </summary>
		public static AudioPlayer getAudioPlayer(GameObject go)
		{
			if (go == null)
			{
				return null;
			}
			return go.GetComponent<AudioPlayer>();
		}

		public void play()
		{
			if (clip == null)
			{
				return;
			}
			if (_source == null)
			{
				_source = GetComponent<AudioSource>();
				if (_source == null)
				{
					_source = gameObject.AddComponent<AudioSource>();
				}
			}
			_source.clip = clip;
			_source.loop = loop;
			_source.Play();
		}

		public void stop()
		{
			if (_source != null)
			{
				_source.Stop();
			}
		}
	}
}
