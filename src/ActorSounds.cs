using System.Collections.Generic;

/// <summary>
/// Base of an actor's sound sets: each set is a list of clip settings, one picked at random per
/// play.
/// </summary>
[System.Serializable]
public class ActorSounds
{
	/// <summary>
	/// A null or empty set plays nothing.
	/// </summary>
	public void PlayRandomSound(List<AudioClipSetting> audioClipSettings)
	{
		AudioClipSetting audioClipSetting = audioClipSettings.RandomElement();
		if (audioClipSetting != null)
		{
			MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(audioClipSetting.audioClip, audioClipSetting.volume);
		}
	}
}
