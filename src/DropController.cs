using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item dropped in battle. It flies from where it dropped to the HUD's GameController.dropFlyTo
/// (a HUD object, so its position is in screen points) and, on landing, counts in the battle
/// report. While it flies it is in GameController.dropsActive, which holds the end of the battle.
/// Built from the prefab "DropController".
/// </summary>
public class DropController : MonoBehaviour
{
	public float flyDuration = 0.75f;

	private ItemDefinition itemDefinition;
	private int count;
	private Vector3 startPosition;
	private float progress;

	/// <summary>
	/// Rolls the level's drop table for the difficulty played; each item that drops flies from the
	/// middle of the enemy.
	/// </summary>
	public static void DropForEnemy(EnemyController enemyController)
	{
		DropDefinition dropDefinition = Session.LevelDefinition.DropDefinitionForDifficulty(Session.GameDifficultyDefinition);
		if (dropDefinition == null)
		{
			return;
		}
		foreach (KeyValuePair<string, int> drop in dropDefinition.Roll())
		{
			Drop(MetaData.Instance.ItemDefinitionForName(drop.Key), drop.Value, enemyController.MidPosition);
		}
	}

	public static DropController Drop(ItemDefinition itemDefinition, int count, Vector3 position)
	{
		DropController dropController = DialogController.Get<DropController>();
		dropController.itemDefinition = itemDefinition;
		dropController.count = count;
		dropController.startPosition = position;
		dropController.transform.position = position;
		GameController.gameController.dropsActive.Add(dropController);
		return dropController;
	}

	/// <summary>
	/// The HUD point is looked up each frame, as the camera moves while the drop flies.
	/// </summary>
	void Update()
	{
		progress += Time.deltaTime / flyDuration;
		Vector3 target = Camera.main.ScreenToWorldPoint(GameController.gameController.dropFlyTo.transform.position);
		target.z = startPosition.z;
		transform.position = Vector3.Lerp(startPosition, target, progress);
		if (progress >= 1f)
		{
			Land();
		}
	}

	private void Land()
	{
		GameController gameController = GameController.gameController;
		gameController.battleReportBuilder.AddNeutralItemDefinition(itemDefinition, count);
		gameController.dropsActive.Remove(this);
		gameController.dropTextController.Refresh();
		Destroy(gameObject);
	}
}
