using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown for a level closed by a star gate: the stars the gate asks for against the stars the
/// player has earned in all.
/// </summary>
public class StarGateDialogController : DialogController
{
	public TextLocalizer levelNameText;
	public TextLocalizer requiredStarsText;
	public TextLocalizer playerStarsText;
	public Button closeButton;

	protected override void Awake()
	{
		base.Awake();
		Reset();
	}

	public override void Reset()
	{
		base.Reset();
		closeButton.onClick.RemoveAllListeners();
		closeButton.onClick.AddListener(Dismiss);
	}

	public void ShowWithLevelNodeController(LevelNodeController levelNodeController)
	{
		LevelDefinition levelDefinition = levelNodeController.levelDefinition;

		levelNameText.text = levelDefinition.displayName;
		requiredStarsText.text = levelDefinition.requiredStarCount.ToString();
		playerStarsText.text = User.Instance.CompletedStarCount.ToString();
		Show();
	}
}
