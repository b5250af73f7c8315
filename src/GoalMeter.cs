using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The HUD's progress toward the level's goals, one "done/goal" part per goal the level has:
/// the hero's distance, the goal enemies killed, the combo and the distance enemies were tossed.
/// </summary>
public class GoalMeter : InGameHighlightableRectTransform
{
	public Text goalText;

	void Update()
	{
		LevelDefinition levelDefinition = Session.LevelDefinition;
		GameController gameController = GameController.gameController;
		List<string> parts = new List<string>();
		if (levelDefinition.HasDistanceGoal)
		{
			parts.Add(string.Format("{0:0}/{1:0}", GameController.playerController.CachedPosition.x, levelDefinition.distanceGoal));
		}
		if (levelDefinition.HasKillGoal)
		{
			parts.Add(string.Format("{0}/{1}", gameController.KillGoalEnemiesKilled, levelDefinition.killGoal));
		}
		if (levelDefinition.HasComboGoal)
		{
			parts.Add(string.Format("{0}/{1}", gameController.ComboCount, levelDefinition.comboGoal));
		}
		if (levelDefinition.HasTossGoal)
		{
			parts.Add(string.Format("{0:0}/{1:0}", gameController.levelTossDistance, levelDefinition.tossGoal));
		}
		goalText.text = string.Join("  ", parts);
	}
}
