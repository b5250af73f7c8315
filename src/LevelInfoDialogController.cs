/*
 * Prepares and shows the pre-level dialog for the level stored in Session, either a normal level
 * or a distress call. Show derives everything from Session.LevelDefinition and the current
 * difficulty: title, instructions, drop list, mode-specific objects and colors, costs, hero
 * preview and rating, and which controls are unlocked. For non-distress levels, Play and Auto Play
 * first check the hero rating and then go through User.MakePurchase. The purchase's success
 * callback plays an optional pre-story board and then opens the game. While the dialog is enabled,
 * hero-related dispatch events re-run SetUpHero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class LevelInfoDialogController : DialogController 
{
	public LevelInfoHeroSelectionController	levelInfoHeroSelectionController;
	public LeaderboardStandingUIController	leaderboardStandingUIController;
	public List<GameObject>					distressObjects;
	public List<GameObject>					distressHideObjects;
	public List<GameObject>					endlessObjects;
	public List<GameObject>					endlessHideObjects;
	public List<Image>						coloredImages;
	public Color							distressColor;
	public Color							normalColor;
	public Color							endlessColor;
	public Button							equipButton;
	public Button							playButton;
	public Button							autoPlayButton;
	public Button							closeButton;
	public Image[]							autoPlayCostImages;
	public TextLocalizer[]					autoPlayCostTexts;
	public TextLocalizer					levelNameText;
	public Color							heroRatingUnmetColor = Color.red;
	public Color							heroRatingUnrecommendedColor = Color.yellow;
	public Color							heroRatingRecommendedColor = Color.green;
	public TextLocalizer					instructionText;
	public PlayerPreviewController			playerPreviewController;
	public ItemScrollController				itemScrollController;
	public GameObject						heroPip;
	public TMPro.TextMeshProUGUI			heroPipCount;
	public GameObject						itemScrollPanel;
	public GameObject						autoPlayContainer;
	private GenericDialogController			lockedGameModeDialogController;
	public GameObject						heroRatingParent;
	public TextLocalizer					heroRatingText;
	public Image							costIcon;
	public TextLocalizer					costAmount;
	public Vector3							mainDialogOffsetWithHeroSelect;
	public Vector3							mainDialogOffsetWithoutHeroSelect;
	public GameObject						mainDialog;
	
	protected override void Awake()
	{
		base.Awake();

		// Button handlers are added once in Awake rather than in Show, so repeated Show calls add
		// no duplicate listeners.
		equipButton.onClick.AddListener(EquipHero);
		playButton.onClick.AddListener(OnPlayButtonPressed);
		autoPlayButton.onClick.AddListener(OnAutoPlayButtonPressed);
	}
	
	protected override void OnEnable()	//	deactivated -> activated
	{
		base.OnEnable();
		RegisterEvents();
    }
	
	protected override void OnDisable()	//	activated -> deactivated
	{
		base.OnDisable();
		UnregisterEvents();
	}
	
	protected override void OnDestroy()	//	exists -> destroyed
	{
		base.OnDestroy();
		UnregisterEvents();
	}
	
	private void RegisterEvents()
	{
		GameDispatch.Instance.HeroChanged += SetUpHero;
		GameDispatch.Instance.EvolutionChanged += SetUpHero;
		GameDispatch.Instance.LevelChanged += SetUpHero;
		GameDispatch.Instance.ArmorChanged += SetUpHero;
		GameDispatch.Instance.ModuleChanged += SetUpHero;
	}
	
	private void UnregisterEvents()
	{
		GameDispatch.Instance.HeroChanged -= SetUpHero;
		GameDispatch.Instance.EvolutionChanged -= SetUpHero;
		GameDispatch.Instance.LevelChanged -= SetUpHero;
        GameDispatch.Instance.ArmorChanged -= SetUpHero;
		GameDispatch.Instance.ModuleChanged -= SetUpHero;
	}

	//	ShowWithLevelDefinition
	public void ShowWithLevelDefinition(LevelDefinition levelDefinition)
	{
		// Clears any distress definition left over from an earlier distress show.
		Session.distressDefinition = null;
		Session.LevelDefinition = levelDefinition;

		Show();
	}

	public void ShowWithDistressDefinition(DistressDefinition distressDefinition)
	{
		Session.distressDefinition = distressDefinition;
		// Everything in Show reads Session.LevelDefinition, so the distress call's level is set.
		Session.LevelDefinition = LevelDefinition.LevelDefinitionForId(distressDefinition.levelId);

		Show();
    }
	
	//	Show
	public override void Show()
	{					
		// Removes any queued level-node click executable before the dialog appears.
		ExecuteQueue.Instance.Remove(ExecuteQueue.Instance.ExecutableOfType<LevelNodeClickExecutable>());
		LeaderboardStandingUIController.ReloadForSession(leaderboardStandingUIController);

		if(!Session.DistressLevel)
		{
			// Normal levels show "level - difficulty"; distress levels show the level name alone.
			levelNameText.text = string.Format("{0} - {1}", Session.LevelDefinition.displayName, Session.GameDifficultyDefinition.displayName);		
		}
		else
		{
			levelNameText.text = Session.LevelDefinition.displayName;
		}

		instructionText.text = Session.LevelDefinition.LevelDescription.dialogDescription;		

		// Copies the drop details for the current difficulty into a new list for the item
		// scroller.
		itemScrollController.SetupWithItems(new List<DropDetail>(Session.LevelDefinition.DropDetails.ValueForKey(Session.GameDifficultyDefinition).Values));
		
		equipButton.gameObject.SetActive(User.Instance.HeroUpgradesUnlocked);

		// When the level lists required heroes, the first owned hero in the metadata's hero order
		// that appears in that list becomes current. If none is owned, the current hero stays
		// unchanged.
		if (Session.LevelDefinition.RequiredHeroDefinitions != null && Session.LevelDefinition.RequiredHeroDefinitions.Count > 0)
		{
			foreach (HeroDefinition heroDefinition in MetaData.Instance.heroDefinitions.Values)
			{
				if (User.Instance.OwnsHero(heroDefinition.name) && Session.LevelDefinition.RequiredHeroDefinitions.Contains(heroDefinition))
				{
					User.Instance.CurrentHero = heroDefinition.name;
					break;
				}
			}
		}

		levelInfoHeroSelectionController.Refresh();
		
		// Both hide lists are shown first and then hidden per mode, so a level that is both
		// distress and endless hides both lists.
		Utility.SetActive(distressHideObjects, true);
		Utility.SetActive(endlessHideObjects, true);
		if(Session.DistressLevel) Utility.SetActive(distressHideObjects, false);
		if(Session.LevelDefinition.Endless) Utility.SetActive(endlessHideObjects, false);

		Utility.SetActive(distressObjects, Session.DistressLevel);
		Utility.SetActive(endlessObjects, Session.LevelDefinition.Endless);
				
		// Distress coloring wins over endless, and the normal color is used when neither applies.
		foreach (Image image in coloredImages)
		{
			if (Session.DistressLevel)
			{
				image.color = distressColor;
			}
			else if (Session.LevelDefinition.Endless)
			{
				image.color = endlessColor;
			}
			else
			{
				image.color = normalColor;
			}
		}
		
		// The single cost text and icon are wrapped in arrays so they can use the same SetUpCosts
		// call as the auto-play cost.
		Utility.SetUpCosts(SelectedItemPriceDefinition, new TextLocalizer[] {costAmount}, new Image[] {costIcon});
		Utility.SetUpCosts(SelectedAutoPlayItemPriceDefinition, autoPlayCostTexts, autoPlayCostImages);
		SetUpHero();
		
		// Close is offered once the unlock level is completed, or when this level itself has been
		// completed.
		bool closeButtonEnabled = User.Instance.LevelProgress(PlayerConstants.levelInfoCloseUnlockLevel).Completed || Session.LevelDefinition.LevelProgress.Completed;
		closeButton.gameObject.SetActive(closeButtonEnabled);

		bool heroSelectEnabled = User.Instance.LevelProgress(PlayerConstants.heroSelectUnlockLevel).Completed;
		levelInfoHeroSelectionController.gameObject.SetActive(heroSelectEnabled);

		// The main dialog moves to a different local position depending on whether the hero
		// selection column is shown.
		if(heroSelectEnabled)
		{
			mainDialog.transform.localPosition = mainDialogOffsetWithHeroSelect;
		}
		else
		{
			mainDialog.transform.localPosition = mainDialogOffsetWithoutHeroSelect;
		}

		autoPlayContainer.gameObject.SetActive(AutoPlayEnabled);
		
		base.Show();
	}
	
	public override void Dismiss()
	{
		// Clears the distress definition set by ShowWithDistressDefinition when the dialog closes.
		Session.distressDefinition = null;
		base.Dismiss();
	}
	
	/// <summary>
	/// Dispatch events pass the hero progress that changed. The preview is rebuilt only when that
	/// progress is the current hero's, or when no progress is passed, as from Show. The upgrade pip
	/// and the rating are refreshed in every case.
	/// </summary>
	private void SetUpHero(HeroProgress heroProgress = null)
	{
		if (heroProgress == User.Instance.CurrentHeroProgress || heroProgress == null)
		{
			playerPreviewController.SetUpWithHeroDefinition(User.Instance.CurrentHeroDefinition);			
		}
		
		int upgradePipCount = User.Instance.CurrentHeroProgress.UpgradeCount;
		heroPip.SetActive(upgradePipCount > 0);
		heroPipCount.text = string.Format("{0}", upgradePipCount);
		
		UpdateHeroRating();
	}

	private void OnPlayButtonPressed()
	{	
		Play(false, OnPlayButtonPressed, SelectedItemPriceDefinition);
	}
	
	private void OnAutoPlayButtonPressed()
	{
		if(AutoPlayEnabled == false)
		{
			return;
		}

		Play(true, OnAutoPlayButtonPressed, SelectedAutoPlayItemPriceDefinition);
	}
	
	private void Play(bool autoPlay, VoidDelegate retryDelegate, ItemPriceDefinition itemPriceDefinition)
	{						
		// Records the play mode in Session first, even if the play is then refused or the purchase
		// fails.
		Session.autoPlayEnabled = autoPlay;

		if(!Session.DistressLevel)
		{
            if (User.Instance.CurrentHeroProgress == null || Session.LevelDefinition == null)
            {
                return; // Bail if we don't have this crap, otherwise we crash...
            }

			// On non-distress levels, a hero rating below the difficulty's minimum opens a dialog
			// that offers an upgrade instead of buying.
			if(User.Instance.CurrentHeroProgress.HeroRating < Session.LevelDefinition.MinimumHeroRatingForDifficulty(Session.GameDifficultyDefinition))
			{
				string message = StringUtility.Localize("_message_hero_power_too_low", User.Instance.CurrentHeroDefinition.displayName, HeroProgress.HeroRatingString);
				string button = StringUtility.Localize("_shared_upgrade", User.Instance.CurrentHeroDefinition.displayName);
				
				GenericDialogController.ShowDialogWithMessage(message, button, EquipHero);
				
				return;
			}
		}
		
		// The retry delegate is the pressed button's own handler. A false return from MakePurchase
		// plays the fail sound.
		bool purchaseMade = User.Instance.MakePurchase(itemPriceDefinition, "Use Energy", true, retryDelegate, null, MakePurchaseSuccess, true);
		
		if(!purchaseMade)
		{
			MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelInfoPlayFail);
		}
	}
	
	//	MakePurchaseSuccess
	private void MakePurchaseSuccess()
	{										
		MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelInfoPlaySuccess);
		
		// The pre-story board plays only while the level is not yet completed, and it opens the
		// game when it ends.
		if(Session.LevelDefinition.PreStoryBoardDefinition != null && !Session.LevelDefinition.Completed)
		{
			MonoBehaviorSingleton<StoryBoardController>.Instance.PlayStoryBoard(Session.LevelDefinition.PreStoryBoardDefinition, new VoidDelegate(NavigationUtility.GoToGame));
		}
		else
		{
			NavigationUtility.GoToGame();
		}
    }

	/// <summary>
	/// Hides the rating on a distress level, when the level or hero progress is missing, or when
	/// either threshold is zero or less. Example with recommended 100 and minimum 50: a rating of
	/// 120 shows the recommended text in the recommended color. A rating of 100 or 70 shows the
	/// same text in the unrecommended color, because the first test is strict. A rating of 40 shows
	/// the minimum text in the unmet color.
	/// </summary>
	public void UpdateHeroRating()
	{
		if(Session.DistressLevel || Session.LevelDefinition == null || User.Instance.CurrentHeroProgress == null)
		{
			heroRatingParent.gameObject.SetActive(false);
			return;
		}
		
		float recommendedHeroRating = Session.LevelDefinition.RecommendedHeroRatingForDifficulty(Session.GameDifficultyDefinition);
		float minimumHeroRating = Session.LevelDefinition.MinimumHeroRatingForDifficulty(Session.GameDifficultyDefinition);

		if(minimumHeroRating <= 0f || recommendedHeroRating <= 0f)
		{
			heroRatingParent.gameObject.SetActive(false);
			return;
		}
		
		heroRatingParent.gameObject.SetActive(true);
		
		float currentHeroRating = User.Instance.CurrentHeroProgress.HeroRating;
		
		if(currentHeroRating > recommendedHeroRating)
		{
			heroRatingText.color = heroRatingRecommendedColor;
			heroRatingText.text = TextLocalizer.Localize(LocalizeIds.level_info_recommended, HeroProgress.HeroRatingString, recommendedHeroRating.ToString());
		}
		else if(currentHeroRating >= minimumHeroRating)
		{
			heroRatingText.color = heroRatingUnrecommendedColor;
			heroRatingText.text = TextLocalizer.Localize(LocalizeIds.level_info_recommended, HeroProgress.HeroRatingString, recommendedHeroRating.ToString());
		}
		else
		{
			heroRatingText.color = heroRatingUnmetColor;
			heroRatingText.text = TextLocalizer.Localize(LocalizeIds.level_info_minimum, HeroProgress.HeroRatingString, minimumHeroRating.ToString());
		}
	}
	
	/// <summary>
	/// Opens the hero detail dialog for the current hero. It is also used as the upgrade action of
	/// the low-rating dialog.
	/// </summary>
	public void EquipHero()
	{
		MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelInfoUpgrade);
		
		HeroDetailDialogController heroDetailDialogController = Get<HeroDetailDialogController>();
		heroDetailDialogController.ShowWithHeroDefinition(User.Instance.CurrentHeroDefinition);
	}
	
	/// <summary>
	/// The entry cost for the current level at the chosen difficulty id; the auto-play cost below
	/// is looked up the same way.
	/// </summary>
	public ItemPriceDefinition SelectedItemPriceDefinition
	{
		get
		{			
			return Session.LevelDefinition.CostForDifficulty(Session.GameDifficultyDefinition.id);
		}
	}
	
	public ItemPriceDefinition SelectedAutoPlayItemPriceDefinition
	{
		get
		{
			return Session.LevelDefinition.AutoPlayCostForDifficulty(Session.GameDifficultyDefinition.id);
		}
	}
	
	/// <summary>
	/// Auto play needs both the level allowing it at this difficulty and the unlock level being
	/// completed. The auto-play handler checks this again before buying.
	/// </summary>
	private bool AutoPlayEnabled
	{
		get
		{
			return Session.LevelDefinition.AutoPlayEnabled(Session.GameDifficultyDefinition) && User.Instance.LevelProgress(PlayerConstants.autoPlayUnlockLevel).Completed;
		}
	}
}
