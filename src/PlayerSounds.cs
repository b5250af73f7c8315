/*
 * Groups the clip lists for each player sound cue. Each method plays one clip from its list
 * through the inherited PlayRandomSound, so callers name the cue rather than the clips.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlayerSounds : ActorSounds
{
    /// <summary>
    /// The lists are public and the class is serializable, so they can be assigned in the Unity
    /// inspector on the owning component.
    /// </summary>
    public List<AudioClipSetting> attacks;
    public List<AudioClipSetting> daze;
    public List<AudioClipSetting> death;
    public List<AudioClipSetting> levelWindUp;
    public List<AudioClipSetting> levelWindDown;
    public List<AudioClipSetting> revive;
    public List<AudioClipSetting> stagger;
    public List<AudioClipSetting> ultraWindUp;
    public List<AudioClipSetting> ultraWindDown;
    public List<AudioClipSetting> victory;

    public void Attack ()
    {
        PlayRandomSound (attacks);
    }

    public void Daze ()
    {
        PlayRandomSound (daze);
    }

    public void Death ()
    {
        PlayRandomSound (death);
    }

    public void LevelWindUp ()
    {
        PlayRandomSound (levelWindUp);
    }

    public void LevelWindDown ()
    {
        PlayRandomSound (levelWindDown);
    }

    public void Revive ()
    {
        PlayRandomSound (revive);
    }

    public void Stagger ()
    {
        PlayRandomSound (stagger);
    }

    public void UltraWindUp ()
    {
        PlayRandomSound (ultraWindUp);
    }

    public void UltraWindDown ()
    {
        PlayRandomSound (ultraWindDown);
    }

    public void Victory ()
    {
        PlayRandomSound (victory);
    }
}
