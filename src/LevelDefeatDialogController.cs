/*
 * Builds the screen shown after a lost level. Show fills in the speed readout, the replay cost and
 * the hero upsell mystery panel, then lists the battle's rewards as rows. The replay and mystery
 * buttons go through User.MakePurchase. On success, the replay reloads the game scene and the
 * mystery purchase queues a server command. While the dialog is enabled, it listens for hero
 * upsell updates so the mystery panel redraws without a new Show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelDefeatDialogController : DialogController 
{
	public TextLocalizer		speedTypeText;
	public TextLocalizer		speedPercentageText;
	public GameObject			mysteryContainer;
	public GameObject			speedGameObject;
	public GameObject			rewardContainer;
	public TextLocalizer		mysteryName;
	public TextLocalizer        mysteryDescription1;
	public Image                mysteryIcon;
	public TextLocalizer[]		mysteryCostAmounts;
	public Image[]              mysteryCostIcons;				
	public Button               replayButton;
	public TextLocalizer[]		replayCostAmounts;
	public Image[]              replayCostIcons;	
	public GameObject           energyPanel;
	private float animateDelay = 0.5f;


	public override void Show()
	{
		// Distress levels offer no replay, so the button is hidden there.
		replayButton.gameObject.SetActive(!Session.DistressLevel);

		// Show can run more than once on the same dialog; clearing the runtime listeners first
		// keeps one press from starting several purchases.
		replayButton.onClick.RemoveAllListeners();
		replayButton.onClick.AddListener(OnReplayButtonPressed);

		// The speed panel is hidden when the run was auto-played.
		speedGameObject.SetActive(!Session.autoPlayEnabled);
		
		// The multiplier is shown as a rounded percent: 1.5 gives 150% and 0.75 gives 75%.
		speedPercentageText.text = string.Format("{0}%", Mathf.RoundToInt(100f * User.Instance.TimeScaleMultiplier));

		if (GameController.gameController.battleReportBuilder.SpeedDown)
		{
			speedTypeText.text = TextLocalizer.Localize(LocalizeIds.shared_speed_down);
		}
		else
		{
			speedTypeText.text = TextLocalizer.Localize(LocalizeIds.shared_speed);
		}

		// Called directly here for the first draw; after that, the user event calls it whenever
		// the upsell changes.
		OnHeroUpsellMysteriesUpdated();
		Utility.SetUpCosts(Session.LevelCost, replayCostAmounts, replayCostIcons);
		energyPanel.SetActive(Session.ReplayCostsEnergy);

		base.Show();
		// Stops an earlier run of AnimateItems before starting a new one. The coroutine runs to
		// its first yield at once, so every row is added during this call.
		StopAllCoroutines();
        StartCoroutine(AnimateItems());
	}

	private IEnumerator AnimateItems()
	{
		BattleReportBuilder battleReportBuilder = GameController.gameController.battleReportBuilder;

		foreach(var rewardCount in battleReportBuilder.rewardCounts)
		{
			AddRewardRow(rewardCount);
		}
		
		yield break;
	}
	
	/// <summary>
	/// Zero or negative counts and item ids with no definition are skipped silently, adding no row
	/// and playing no sound. Each row that is added plays the bonus-item sound.
	/// </summary>
	private void AddRewardRow(KeyValuePair<string, int> rewardCount)
	{
		if (rewardCount.Value <= 0)
		{
			return;			
		}

		ItemDefinition itemDefinition = MetaData.Instance.itemDefinitions.ValueForKey(rewardCount.Key);

		if (itemDefinition == null)
		{
			return;
		}

		LevelCompleteRewardRowController rowController = Get<LevelCompleteRewardRowController>();
		rowController.gameObject.ResetScaleAndRectTransform();
		// worldPositionStays is false, so the row keeps its local layout inside the container
		// instead of its previous world placement.
		rowController.transform.SetParent(rewardContainer.transform, false);
		rowController.SetUpBonusRow(itemDefinition, rewardCount.Value);

		MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelCompletedBonusItem);
    }

	/// <summary>
	/// Buys a replay at the level's cost. The handler passes itself as the retry delegate, and only
	/// the success callback reloads the scene.
	/// </summary>
	public void OnReplayButtonPressed()
	{										
		User.Instance.MakePurchase(Session.LevelCost, "Use Energy", 
			true, new VoidDelegate(OnReplayButtonPressed), 
			null, new VoidDelegate(EnergyPurchaseSuccess), true
			);		
	}

	/// <summary>
	/// Starts loading the game scene for the replay, then closes this dialog.
	/// </summary>
	private void EnergyPurchaseSuccess()
	{
		MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelDefeatReplayButton);
		
		MonoBehaviorSingleton<SceneController>.Instance.LoadGameScene();
		Dismiss();
	}

	public void OnContinueButtonPressed()
	{
		MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelDefeatContinueButton);

        NavigationUtility.GoToPreGameScene();
    }
	
	protected override void OnEnable()
	{
		base.OnEnable();
		RegisterEvents();
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		UnregisterEvents();
	}
	
	/// <summary>
	/// Unsubscribing on both disable and destroy does no harm, since removing a handler that is
	/// absent from a C# event does nothing.
	/// </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
		UnregisterEvents();
	}
	
	private void RegisterEvents()
	{
		User.Instance.HeroUpsellMysteriesUpdated += OnHeroUpsellMysteriesUpdated;
	}
	
	private void UnregisterEvents()
	{
		User.Instance.HeroUpsellMysteriesUpdated -= OnHeroUpsellMysteriesUpdated;
	}

	/// <summary>
	/// Hides the mystery panel when the shop is unavailable or the current hero has no upsell
	/// mystery. Otherwise it fills in the name, description, icon and cost before showing the
	/// panel.
	/// </summary>
	private void OnHeroUpsellMysteriesUpdated()
	{
		if (!Session.MysteryShopAvailable)
		{
			mysteryContainer.SetActive(false);
			return;
		}

		MysteryDefinition mysteryDefinition = User.Instance.CurrentHeroDefinition.UpsellMystery;

		if (mysteryDefinition != null)
		{
			mysteryName.text = mysteryDefinition.displayName;
			mysteryDescription1.text = mysteryDefinition.description1;
			mysteryIcon.sprite = Utility.LoadSprite(mysteryDefinition.iconName);
			Utility.SetUpCosts(mysteryDefinition.PriceDefinition, mysteryCostAmounts, mysteryCostIcons);
		}

		mysteryContainer.SetActive(mysteryDefinition != null);
	}

	public void PurchaseMystery()
	{
		User.Instance.MakePurchase(
			User.Instance.CurrentHeroDefinition.UpsellMystery.PriceDefinition, "Purchase Mystery", 
			false, new VoidDelegate(PurchaseMystery),
			null, new VoidDelegate(PurchaseMysterySuccess), true
			);					
	}

	/// <summary>
	/// Runs after the purchase succeeds. It reads the current hero and its upsell mystery again at
	/// that moment to build the request.
	/// </summary>
	public void PurchaseMysterySuccess()
	{
		MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelDefeatMysteryButton);

		PurchaseHeroUpsellMysteryCommand command = new PurchaseHeroUpsellMysteryCommand();
		command.heroName = User.Instance.currentHero;
		command.mysteryName =  User.Instance.CurrentHeroDefinition.UpsellMystery.name;

		MonoBehaviorSingleton<RequestQueue>.Instance.AddRequest(command, true, true);
	}

	/// <summary>
	/// Back acts like Continue and leaves for the pre-game scene.
	/// </summary>
	public override void HandleBackButton()
	{
		OnContinueButtonPressed();
	}
}
