using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the sounds of one object (a weapon, a zombie, an item, the music player) through its
/// AudioSource, adding one if the object has none.
/// </summary>
public class SoundFXController : MonoBehaviour
{
	/// <summary>
	/// The clip Play() plays, such as the background music.
	/// </summary>
	public AudioClip clip;
	[SerializeField]
	private bool _loop = false;
	[SerializeField]
	private float _volume = 1f;

	private AudioSource _source;

	private AudioSource source
	{
		get
		{
			if (_source == null)
			{
				_source = GetComponent<AudioSource>();
				if (_source == null)
				{
					_source = gameObject.AddComponent<AudioSource>();
				}
				_source.loop = _loop;
				_source.volume = _volume;
			}
			return _source;
		}
	}

	public bool loop
	{
		get { return _loop; }
		set
		{
			_loop = value;
			source.loop = value;
		}
	}

	public float Volume
	{
		get { return _volume; }
		set
		{
			_volume = Mathf.Clamp01(value);
			source.volume = _volume;
		}
	}

	public bool IsPlaying
	{
		get { return source.isPlaying; }
	}

	public void Play()
	{
		if (clip == null)
		{
			return;
		}
		source.clip = clip;
		source.Play();
	}

	public void Play(AudioClip newClip)
	{
		clip = newClip;
		Play();
	}

	public void Stop()
	{
		source.Stop();
	}

	/// <summary>
	/// Plays clip once after delay seconds. With interrupt the sound already playing here is
	/// stopped first; without it the clip plays over it.
	/// </summary>
	public void PlayOneShot(AudioClip oneShot, float delay, bool interrupt = true)
	{
		if (oneShot == null)
		{
			return;
		}
		if (delay > 0f)
		{
			StartCoroutine(delayPlayOneShot(oneShot, delay, interrupt));
			return;
		}
		if (interrupt)
		{
			source.Stop();
		}
		source.PlayOneShot(oneShot, _volume);
	}

	private IEnumerator delayPlayOneShot(AudioClip oneShot, float delay, bool interrupt)
	{
		yield return new WaitForSeconds(delay);
		PlayOneShot(oneShot, 0f, interrupt);
	}
}
