using UnityEngine;

/// <summary>
/// The waves of an endless level, each GameConstants.subwavesPerWave segments long (GameController
/// scales the enemies up with every segment). When a new wave is reached, spawning holds until the
/// enemies still on the field are beaten; then the wave's number shows in the wave text and over
/// the hero, the score gains the wave bonus for the wave just cleared, and the battle takes a break
/// of breakDuration, Blocking: no enemies spawn and the hero can't attack. Outside endless levels
/// it never holds or blocks.
/// </summary>
public class EndlessWaveController : MonoBehaviour
{
	public float breakDuration = 3f;

	private int waveIndex = -1;

	private float breakEndTime;

	private bool blocking;

	private bool waveReached;

	public bool Blocking
	{
		get
		{
			return blocking;
		}
	}

	/// <summary>
	/// True from reaching a new wave to the end of its break.
	/// </summary>
	public bool HoldsSpawning
	{
		get
		{
			return waveReached || blocking;
		}
	}

	private void FixedUpdate()
	{
		GameController gameController = GameController.gameController;
		if (!Session.LevelDefinition.Endless)
		{
			return;
		}
		if (blocking && Time.fixedTime >= breakEndTime)
		{
			blocking = false;
			gameController.RefreshGoalMeter();
		}
		if (gameController.WaveIndex != waveIndex)
		{
			waveIndex = gameController.WaveIndex;
			waveReached = true;
		}
		if (!waveReached || GameController.obstacleMovementController.EnemyControllers.Count > 0)
		{
			return;
		}
		waveReached = false;
		gameController.waveText.text = (waveIndex + 1).ToString();
		string callOut = string.Format("WAVE {0}", waveIndex + 1);
		if (waveIndex > 0)
		{
			gameController.Score += gameController.WaveBonus;
			callOut += string.Format("\n+{0}", gameController.WaveBonus);
		}
		Utility.CreateFloatingText(GameController.playerController.CachedPosition + Vector3.up * PlayerConstants.callOutTextY, callOut, "CallOutText");
		blocking = true;
		breakEndTime = Time.fixedTime + breakDuration;
		gameController.RefreshGoalMeter();
	}
}
