using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down the whole seconds of an endless level's break between waves, until the hero may
/// attack again; while it counts it is active and the goal meter gives way to it.
/// </summary>
public class AttackCountDownController : MonoBehaviour
{
	public bool active;

	public GameObject content;

	public Text countDownText;

	private float endTime;

	void Update()
	{
		EndlessWaveController endlessWaveController = GameController.gameController.endlessWaveController;
		if (endlessWaveController.Blocking != active)
		{
			active = endlessWaveController.Blocking;
			endTime = Time.time + endlessWaveController.breakDuration;
			content.SetActive(active);
			GameController.gameController.RefreshGoalMeter();
		}
		if (active)
		{
			countDownText.text = Mathf.CeilToInt(endTime - Time.time).ToString();
		}
	}
}
