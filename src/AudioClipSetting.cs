using UnityEngine;

/// <summary>
/// One clip an actor may play, with the volume to play it at.
/// </summary>
[System.Serializable]
public class AudioClipSetting
{
	public AudioClip audioClip;

	public float volume = 1f;
}
