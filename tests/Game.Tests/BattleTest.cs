using UnityEngine;

/// <summary>
/// Base of the battle tests: the battle's controllers, and a level's Game scene loaded through the
/// game's own SceneController.
/// </summary>
public abstract class BattleTest : GameTest
{
	protected static GameController Game
	{
		get { return GameController.gameController; }
	}

	protected static PlayerController Hero
	{
		get { return GameController.playerController; }
	}

	/// <summary>
	/// The Game scene for a level, the intro chain done; gives the first enemy once wait seconds
	/// have run.
	/// </summary>
	protected EnemyController Battle(string level, float wait)
	{
		UnityEngine.Random.InitState(5);
		User.Instance.tutorialsCompleted.Add("intro");
		Session.LevelDefinition = MetaData.Instance.levelDefinitions[level];
		Session.RegionDefinition = MetaData.Instance.regionDefinitions["forest"];
		Session.GameDifficultyDefinition = MetaData.Instance.gameDifficultyDefinitions[1];
		MonoBehaviorSingleton<SceneController>.Instance.LoadGameScene();
		Run("wait " + wait);
		return Object.FindObjectOfType<EnemyController>();
	}
}
