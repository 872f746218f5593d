using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 声音管理: plays a sound from Resources by path, once, on its own object that survives
	/// scene loads.
	/// </summary>
	public class SoundManager : MonoBehaviour
	{
		private static SoundManager _instance;
		public static SoundManager instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject go = new GameObject("SoundManager");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<SoundManager>();
				}
				return _instance;
			}
		}

		private AudioSource _source;

		/// <summary>
		/// Plays the clip at path at volume (0-1); a missing clip is logged.
		/// </summary>
		public void play(string path, float volume)
		{
			AudioClip clip = SceneTools.LoadResources(path, typeof(AudioClip)) as AudioClip;
			if (clip == null)
			{
				Debug.Log("sound is null: " + path);
				return;
			}
			if (_source == null)
			{
				_source = gameObject.AddComponent<AudioSource>();
			}
			_source.PlayOneShot(clip, volume);
		}
	}
}
