using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown for a level closed until the player owns one of its heroes: the heroes the gate asks
/// for, none of which the player owns yet. The hero button opens the first one's details, where it
/// can be built.
/// </summary>
public class HeroGateDialogController : DialogController
{
	public TextLocalizer levelNameText;
	public TextLocalizer heroNamesText;
	public Image heroIcon;
	public Button heroButton;
	public Button closeButton;

	private HeroDefinition heroDefinition;

	protected override void Awake()
	{
		base.Awake();
		Reset();
	}

	public override void Reset()
	{
		base.Reset();
		heroButton.onClick.RemoveAllListeners();
		closeButton.onClick.RemoveAllListeners();
		heroButton.onClick.AddListener(OnHeroButtonPressed);
		closeButton.onClick.AddListener(Dismiss);
	}

	public void ShowWithLevelNodeController(LevelNodeController levelNodeController)
	{
		LevelDefinition levelDefinition = levelNodeController.levelDefinition;
		List<string> heroNames = new List<string>();

		foreach (HeroDefinition requiredHeroDefinition in levelDefinition.RequiredHeroDefinitions)
		{
			heroNames.Add(requiredHeroDefinition.displayName);
		}

		heroDefinition = levelDefinition.RequiredHeroDefinitions[0];
		levelNameText.text = levelDefinition.displayName;
		heroNamesText.text = string.Join(", ", heroNames);
		heroIcon.sprite = Utility.LoadSprite(heroDefinition.displayIcon);
		heroIcon.color = Color.black;
		Show();
	}

	public void OnHeroButtonPressed()
	{
		Dismiss();
		Get<HeroDetailDialogController>().ShowWithHeroDefinition(heroDefinition);
	}
}
