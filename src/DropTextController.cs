using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's count of the items gathered this battle, shown where drops fly to. It also watches
/// the enemies leave the battle: each one that leaves dead drops from the level's drop table.
/// </summary>
public class DropTextController : MonoBehaviour
{
	public Text countText;

	private ObstacleMovementController obstacleMovementController;

	void Start()
	{
		obstacleMovementController = GameController.obstacleMovementController;
		obstacleMovementController.RemovedEnemyController += OnRemovedEnemyController;
		Refresh();
	}

	void OnDestroy()
	{
		obstacleMovementController.RemovedEnemyController -= OnRemovedEnemyController;
	}

	private void OnRemovedEnemyController(EnemyController enemyController)
	{
		if (!enemyController.Alive)
		{
			DropController.DropForEnemy(enemyController);
		}
	}

	/// <summary>
	/// One "name count" part per item gathered.
	/// </summary>
	public void Refresh()
	{
		List<string> parts = new List<string>();
		foreach (KeyValuePair<string, int> rewardCount in GameController.gameController.battleReportBuilder.rewardCounts)
		{
			parts.Add(string.Format("{0} {1}", MetaData.Instance.ItemDefinitionForName(rewardCount.Key).displayName, rewardCount.Value));
		}
		countText.text = string.Join("  ", parts);
	}
}
