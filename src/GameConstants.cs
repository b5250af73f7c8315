using System.Collections.Generic;

/// <summary>
/// Fixed battle rules: time scales, camera effects, the pre-game delay and the endless mode's waves.
/// A fraction is the chance an effect plays; a scale is the time scale or zoom it plays at.
/// </summary>
public static class GameConstants
{
    public static float preGameDelay = 1.5f;

    public static float autoPlayTimeScale = 1.5f;

    public static float endlessTimeScale = 1.2f;

    public static float attackTimeSlowFraction = 0.1f;

    public static float attackTimeSlowScale = 0.3f;

    public static float attackTimeSlowDuration = 0.5f;

    public static float damageTimeSlowFraction = 0.1f;

    public static float damageTimeSlowScale = 0.3f;

    public static float damageTimeSlowDuration = 0.5f;

    public static float damagedTimeSlowScale = 0.3f;

    public static float damagedTimeSlowDuration = 0.6f;

    public static float damagedShakeAmount = 0.3f;

    public static float damagedShakeDuration = 0.4f;

    public static float damagedZoomWidth = 13f;

    public static float damagedZoomDuration = 0.6f;

    public static EffectData abilityTimeEffectData = EffectData.Trapezoid(0.25f, 1f, 0.9f);

    public static EffectData abilityZoomEffectData = EffectData.Trapezoid(12f, 1f, 0.9f);

    public static int subwavesPerWave = 5;

    /// <summary>
    /// Bonus for reaching each wave; waves past the end get the last bonus.
    /// </summary>
    public static List<int> waveBonuses = new List<int> { 0, 10, 20, 30, 50 };
}
