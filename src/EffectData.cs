/// <summary>
/// The shape of a camera or time effect: over its duration the value ramps in from the neutral
/// value, holds, and ramps back out. repeatDelay is the least time between two starts of the same
/// effect; a negative value lets it start at any time.
/// </summary>
public class EffectData
{
	public float value;

	public float duration;

	public float rampInDuration;

	public float rampOutDuration;

	public float repeatDelay;

	public EffectData(float value, float duration, float rampInDuration, float rampOutDuration, float repeatDelay)
	{
		this.value = value;
		this.duration = duration;
		this.rampInDuration = rampInDuration;
		this.rampOutDuration = rampOutDuration;
		this.repeatDelay = repeatDelay;
	}

	/// <summary>
	/// holdFraction of the duration is spent at the full value and the rest is split evenly between
	/// the two ramps; e.g. duration 1 and hold 0.9 ramp in over 0.05 and out over 0.05.
	/// </summary>
	public static EffectData Trapezoid(float value, float duration, float holdFraction)
	{
		float ramp = duration * (1f - holdFraction) / 2f;
		return new EffectData(value, duration, ramp, ramp, -1f);
	}

	/// <summary>
	/// How far the effect is applied at a time since its start: 0 before and after it, 1 while it
	/// holds, in between on the ramps.
	/// </summary>
	public float Weight(float elapsed)
	{
		if (elapsed < 0f || elapsed >= duration)
		{
			return 0f;
		}
		if (elapsed < rampInDuration)
		{
			return elapsed / rampInDuration;
		}
		float remaining = duration - elapsed;
		if (remaining < rampOutDuration)
		{
			return remaining / rampOutDuration;
		}
		return 1f;
	}
}
