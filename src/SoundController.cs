using UnityEngine;

/// <summary>
/// Plays sound effects and the looping music track on its own audio sources. The player's sound
/// and music settings switch them off: a clip is then not played (nor logged). Each clip played is
/// logged as "sound: name".
/// </summary>
public class SoundController : MonoBehaviorSingleton<SoundController>
{
	private AudioSource soundSource;

	private AudioSource musicSource;

	private bool _soundEnabled = true;

	private bool _musicEnabled = true;

	public bool SoundEnabled
	{
		get
		{
			return _soundEnabled;
		}
		set
		{
			_soundEnabled = value;
		}
	}

	/// <summary>
	/// Turning music off stops the track; turning it on again plays the last track set.
	/// </summary>
	public bool MusicEnabled
	{
		get
		{
			return _musicEnabled;
		}
		set
		{
			_musicEnabled = value;
			if (!value)
			{
				musicSource.Stop();
			}
			else if (musicSource.clip != null && !musicSource.isPlaying)
			{
				PlayMusic();
			}
		}
	}

	protected override void Awake()
	{
		base.Awake();
		soundSource = gameObject.AddComponent<AudioSource>();
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
	}

	/// <summary>
	/// An unassigned clip plays nothing.
	/// </summary>
	public void PlayAudioClip(AudioClip audioClip, float volume = 1f)
	{
		if (audioClip == null || !_soundEnabled)
		{
			return;
		}
		Debug.Log("sound: " + audioClip.name);
		soundSource.PlayOneShot(audioClip, volume);
	}

	/// <summary>
	/// Replaces the music track; the track already playing is left running. With music off the
	/// track is only kept for later.
	/// </summary>
	public void PlayMusicAudioClip(AudioClip audioClip)
	{
		if (audioClip == null || (musicSource.clip == audioClip && musicSource.isPlaying))
		{
			return;
		}
		musicSource.clip = audioClip;
		if (_musicEnabled)
		{
			PlayMusic();
		}
	}

	private void PlayMusic()
	{
		Debug.Log("sound: " + musicSource.clip.name);
		musicSource.Play();
	}
}
