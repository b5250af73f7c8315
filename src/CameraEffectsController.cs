using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the main camera after its target with an offset and a shake, and sets the camera's
/// width. Zoom, shake and time-scale effects are registered as tokens that run on the unscaled
/// clock, so a slowed battle does not stretch them. A time-scale effect is one more multiplier in
/// GameController.gameSettings, keyed by its token and unset when it ends. Without a target the
/// camera is left to whatever else moves it, as on the map.
/// </summary>
public class CameraEffectsController : MonoBehaviour
{
	public bool fixedY;

	private List<FloatLerpToken> widthTokens = new List<FloatLerpToken>();
	private List<FloatLerpToken> shakeTokens = new List<FloatLerpToken>();
	private List<FloatLerpToken> timeScaleTokens = new List<FloatLerpToken>();
	private Dictionary<EffectData, float> lastStartTimes = new Dictionary<EffectData, float>();

	public GameObject Target { get; set; }

	public Vector3 Offset { get; set; }

	/// <summary>
	/// The camera's width in world units when no zoom runs.
	/// </summary>
	public float DefaultWidth { get; set; }

	public void RegisterTimeScaleMultiplier(EffectData effectData)
	{
		StartToken(timeScaleTokens, effectData);
	}

	public FloatLerpToken RegisterWidth(EffectData effectData)
	{
		return StartToken(widthTokens, effectData);
	}

	public void RegisterShakeIntensity(EffectData effectData)
	{
		StartToken(shakeTokens, effectData);
	}

	public void RemoveWidthToken(FloatLerpToken token)
	{
		widthTokens.Remove(token);
	}

	/// <summary>
	/// Returns null when the effect started less than its repeatDelay ago.
	/// </summary>
	private FloatLerpToken StartToken(List<FloatLerpToken> tokens, EffectData effectData)
	{
		float lastStartTime;
		if (effectData.repeatDelay >= 0f && lastStartTimes.TryGetValue(effectData, out lastStartTime) && Time.unscaledTime < lastStartTime + effectData.repeatDelay)
		{
			return null;
		}
		lastStartTimes[effectData] = Time.unscaledTime;
		FloatLerpToken token = new FloatLerpToken(effectData);
		tokens.Add(token);
		return token;
	}

	void Update()
	{
		Advance(widthTokens);
		Advance(shakeTokens);
		foreach (FloatLerpToken token in timeScaleTokens)
		{
			token.elapsed += Time.unscaledDeltaTime;
			if (token.Completed)
			{
				GameController.gameSettings.UnsetSource(token);
			}
			else
			{
				GameController.gameSettings.SetMultiplier(GameSetting.TimeScale, token.Value(1f), token);
			}
		}
		timeScaleTokens.RemoveAll(IsCompleted);
	}

	private static void Advance(List<FloatLerpToken> tokens)
	{
		foreach (FloatLerpToken token in tokens)
		{
			token.elapsed += Time.unscaledDeltaTime;
		}
		tokens.RemoveAll(IsCompleted);
	}

	private static bool IsCompleted(FloatLerpToken token)
	{
		return token.Completed;
	}

	/// <summary>
	/// Of several zooms the one furthest from the default width shows; shakes add up and move the
	/// camera by up to their sum on each axis.
	/// </summary>
	void LateUpdate()
	{
		if (Target == null)
		{
			return;
		}
		float width = DefaultWidth;
		foreach (FloatLerpToken token in widthTokens)
		{
			float tokenWidth = token.Value(DefaultWidth);
			if (Mathf.Abs(tokenWidth - DefaultWidth) > Mathf.Abs(width - DefaultWidth))
			{
				width = tokenWidth;
			}
		}
		float shake = 0f;
		foreach (FloatLerpToken token in shakeTokens)
		{
			shake += token.Value(0f);
		}
		Vector3 position = Target.transform.position + Offset;
		if (fixedY)
		{
			position.y = Offset.y;
		}
		// The shared random sequence is only drawn from while a shake runs.
		if (shake > 0f)
		{
			position += new Vector3(Random.Range(-shake, shake), Random.Range(-shake, shake), 0f);
		}
		Camera camera = Camera.main;
		position.z = camera.transform.position.z;
		camera.transform.position = position;
		camera.orthographicSize = width / camera.aspect / 2f;
	}
}
