/*
 * Plays a random clip from the matching list when a projectile attacks, is deflected or is
 * emitted.
 */
using System.Collections.Generic;

public class ProjectileSounds : ActorSounds
{
	public List<AudioClipSetting> attacks;

	public List<AudioClipSetting> deflects;

	public List<AudioClipSetting> emits;

	public void Attack()
	{
		PlayRandomSound(attacks);
	}

	public void Deflect()
	{
		PlayRandomSound(deflects);
	}

	public void Emit()
	{
		PlayRandomSound(emits);
	}
}
