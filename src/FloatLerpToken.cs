using UnityEngine;

/// <summary>
/// One running effect registered with CameraEffectsController: its shape and the time it has run,
/// which the controller advances each frame. The token is also the source key of a time-scale
/// effect's multiplier in GameController.gameSettings.
/// </summary>
public class FloatLerpToken
{
	public EffectData effectData;

	public float elapsed;

	public FloatLerpToken(EffectData effectData)
	{
		this.effectData = effectData;
	}

	public bool Completed
	{
		get
		{
			return elapsed >= effectData.duration;
		}
	}

	/// <summary>
	/// The effect's value now, blended from the neutral value by the ramp; e.g. a time scale of
	/// 0.2 half way up its ramp gives Lerp(1, 0.2, 0.5) = 0.6.
	/// </summary>
	public float Value(float neutral)
	{
		return Mathf.Lerp(neutral, effectData.value, effectData.Weight(elapsed));
	}
}
