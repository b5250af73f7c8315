using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's range meter. Each side shows the gap to the nearest obstacle on that side against
/// the hero's reach (attack range plus targeting length), as "gap/reach", or "-/reach" with
/// nothing there; the ability part shows the ability's charge, or the time it has left while it
/// runs, in percent. Each part can be highlighted or labelled by a tutorial on its own.
/// </summary>
public class RangeIndicatorController : InGameHighlightableRectTransform
{
	public InGameHighlightableRectTransform leftRangeIndicatorController;

	public InGameHighlightableRectTransform rightRangeIndicatorController;

	public InGameHighlightableRectTransform ability;

	public Text leftText;

	public Text rightText;

	public Text abilityText;

	void Update()
	{
		PlayerController playerController = GameController.playerController;
		leftText.text = SideText(playerController, GameController.obstacleMovementController.nearestLeftObstacle);
		rightText.text = SideText(playerController, GameController.obstacleMovementController.nearestRightObstacle);
		abilityText.text = string.Format("{0}%", Mathf.RoundToInt(100f * playerController.ActiveAbilityFill));
	}

	private static string SideText(PlayerController playerController, ActorController obstacle)
	{
		float reach = playerController.AttackRange + playerController.TargetingLength;
		if (obstacle == null)
		{
			return string.Format("-/{0:0.0}", reach);
		}
		float gap = Mathf.Abs(obstacle.CachedPosition.x - playerController.CachedPosition.x) - (playerController.Depth + obstacle.Depth) / 2f;
		return string.Format("{0:0.0}/{1:0.0}", gap, reach);
	}
}
