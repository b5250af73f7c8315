/*
 * Showing a hero stores it and calls Refresh before Show, so every widget is filled before the
 * dialog appears. Later changes, such as a successful purchase or an arrow step, call Refresh
 * again instead of patching single fields. Ownership and upgrade state are read from User.Instance
 * through SelectedHeroProgress on every refresh and every press, so the dialog keeps no copy of
 * them. Apart from its UI references, the dialog's only state is heroDefinition.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One hero's details: name, icon, stats and prices. An unowned hero offers its build; an owned one
/// offers evolve, armor and module upgrades while each has a next price. Every press passes itself
/// as the retry, so the purchase can run again after the out-of-currency dialog. The arrows step
/// through the heroes in display order; the stats button slides the stats panel up and down.
/// </summary>
public class HeroDetailDialogController : DialogController
{
	public TextLocalizer nameText;
	public Image icon;
	public TextLocalizer ratingText;
	public TextLocalizer statNamesText;
	public TextLocalizer statValuesText;
	public GameObject statsPanel;
	public GameObject[] ownedObjects;
	public GameObject[] unownedObjects;

	public Button buildButton;
	public TextLocalizer buildButtonText;
	public TextLocalizer[] buildCostTexts;
	public Image[] buildCostIcons;

	public Button evolveButton;
	public TextLocalizer evolveButtonText;
	public TextLocalizer[] evolveCostTexts;
	public Image[] evolveCostIcons;

	public Button armorButton;
	public TextLocalizer armorButtonText;
	public TextLocalizer armorLevelText;
	public TextLocalizer[] armorCostTexts;
	public Image[] armorCostIcons;

	public Button moduleButton;
	public TextLocalizer moduleButtonText;
	public TextLocalizer moduleLevelText;
	public TextLocalizer[] moduleCostTexts;
	public Image[] moduleCostIcons;

	public Button previousButton;
	public Button nextButton;
	public Button statsButton;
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
		AddListener(buildButton, OnBuildButtonPressed);
		AddListener(evolveButton, OnEvolveButtonPressed);
		AddListener(armorButton, OnArmorButtonPressed);
		AddListener(moduleButton, OnModuleButtonPressed);
		AddListener(previousButton, OnPreviousButtonPressed);
		AddListener(nextButton, OnNextButtonPressed);
		AddListener(statsButton, OnStatsButtonPressed);
		AddListener(closeButton, Dismiss);
	}

	/// <summary>
	/// Clearing the listeners before adding one leaves each button with exactly one handler,
	/// however often Reset runs.
	/// </summary>
	private static void AddListener(Button button, UnityEngine.Events.UnityAction action)
	{
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(action);
	}

	public void ShowWithHeroDefinition(HeroDefinition heroDefinition_)
	{
		heroDefinition = heroDefinition_;
		Refresh();
		Show();
	}

	/// <summary>
	/// Null when the player does not own the hero, and Refresh treats null as "unowned".
	/// </summary>
	private HeroProgress SelectedHeroProgress
	{
		get
		{
			return User.Instance.GetHeroProgress(heroDefinition.name);
		}
	}

	public void Refresh()
	{
		HeroProgress heroProgress = SelectedHeroProgress;
		bool owned = heroProgress != null;

		nameText.text = heroDefinition.displayName;
		icon.sprite = Utility.LoadSprite(heroDefinition.displayIcon);
		// An unowned hero's icon is tinted black, so only its silhouette shows.
		icon.color = owned ? Color.white : Color.black;
		Utility.SetActive(ownedObjects, owned);
		Utility.SetActive(unownedObjects, !owned);

		// For an unowned hero, the rating and stats are blanked and only the build cost is set up.
		// The evolve, armor and module widgets are not touched on this path.
		if (!owned)
		{
			ratingText.text = string.Empty;
			statNamesText.text = string.Empty;
			statValuesText.text = string.Empty;
			buildButtonText.text = HeroProgress.BuildActionString;
			Utility.SetUpCosts(heroDefinition.BuildPriceDefinition, buildCostTexts, buildCostIcons);
			return;
		}

		ratingText.text = string.Format("{0} {1}", HeroProgress.HeroRatingString, heroProgress.HeroRating);
		SetUpStats(heroProgress);

		// Each upgrade button is hidden once its track is complete. Its label, level text and
		// costs are still written from the current progress either way.
		evolveButton.gameObject.SetActive(!heroProgress.EvolutionComplete);
		evolveButtonText.text = heroProgress.EvolveActionString;
		Utility.SetUpCosts(heroProgress.NextEvolution, evolveCostTexts, evolveCostIcons);

		armorButton.gameObject.SetActive(!heroProgress.ArmorComplete);
		armorButtonText.text = heroProgress.UpgradeArmorActionString;
		armorLevelText.text = heroProgress.ArmorLevelFormattedValue;
		Utility.SetUpCosts(heroProgress.NextArmorUpgrade, armorCostTexts, armorCostIcons);

		moduleButton.gameObject.SetActive(!heroProgress.ModuleComplete);
		moduleButtonText.text = heroProgress.UpgradeModuleActionString;
		moduleLevelText.text = heroProgress.ModuleLevelFormattedValue;
		Utility.SetUpCosts(heroProgress.NextModuleUpgrade, moduleCostTexts, moduleCostIcons);
	}

	/// <summary>
	/// Names and values are index-aligned; a stat the hero has no name for (an unused custom armor
	/// stat) is left out.
	/// </summary>
	private void SetUpStats(HeroProgress heroProgress)
	{
		List<string> names = heroProgress.StatNames;
		List<string> values = heroProgress.StatFormattedValues;
		List<string> shownNames = new List<string>();
		List<string> shownValues = new List<string>();

		// The skip is decided by index in names, and the value at the same index goes with it, so
		// the two texts stay line-aligned. For example, names "Health", "", "Armor" with values
		// "100", "5", "20" show "Health/Armor" against "100/20".
		for (int i = 0; i < names.Count; ++i)
		{
			if (string.IsNullOrEmpty(names[i]))
			{
				continue;
			}
			shownNames.Add(names[i]);
			shownValues.Add(values[i]);
		}

		statNamesText.text = string.Join("\n", shownNames);
		statValuesText.text = string.Join("\n", shownValues);
	}

	public void OnBuildButtonPressed()
	{
		// On success the callback plays this action's sound and calls Refresh, so the buttons,
		// levels and costs move on to the next step.
		User.Instance.BuildHero(heroDefinition.name, OnBuildButtonPressed, null, () => UpgradeSuccess(Session.Sounds.heroDetailDialogBuild));
	}

	public void OnEvolveButtonPressed()
	{
		SelectedHeroProgress.EvolveHero(OnEvolveButtonPressed, null, () => UpgradeSuccess(Session.Sounds.heroDetailDialogEvolveUpgrade));
	}

	public void OnArmorButtonPressed()
	{
		SelectedHeroProgress.UpgradeArmor(OnArmorButtonPressed, null, () => UpgradeSuccess(Session.Sounds.heroDetailDialogSuitUpgrade));
	}

	public void OnModuleButtonPressed()
	{
		SelectedHeroProgress.UpgradeModule(OnModuleButtonPressed, null, () => UpgradeSuccess(Session.Sounds.heroDetailDialogModuleUpgrade));
	}

	private void UpgradeSuccess(AudioClip audioClip)
	{
		MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(audioClip);
		Refresh();
	}

	public void OnPreviousButtonPressed()
	{
		StepHero(-1);
	}

	public void OnNextButtonPressed()
	{
		StepHero(1);
	}

	/// <summary>
	/// Wraps around at either end of the list.
	/// </summary>
	private void StepHero(int step)
	{
		List<HeroDefinition> heroDefinitions = MetaData.Instance.SortedHeroDefinitions;
		// Adding Count before the modulo keeps the index from going negative. With 5 heroes,
		// stepping back from index 0 gives (-1 + 5) % 5 = 4, and stepping forward from index 4
		// gives (5 + 5) % 5 = 0.
		int index = heroDefinitions.IndexOf(heroDefinition) + step;
		heroDefinition = heroDefinitions[(index + heroDefinitions.Count) % heroDefinitions.Count];

		MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.heroDetailDialogArrows);
		Refresh();
	}

	public void OnStatsButtonPressed()
	{
		// The new state is read from the panel itself, so the slide-up sound plays when the panel
		// opens and the slide-down sound plays when it closes.
		bool open = !statsPanel.activeSelf;
		statsPanel.SetActive(open);

		MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(open ? Session.Sounds.heroDetailDialogSliderGoUp : Session.Sounds.heroDetailDialogSliderGoDown);
	}
}
