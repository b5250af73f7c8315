/*
 * Registers factories with Engine under the names the game loads prefabs by, and each factory
 * builds its object in code: a screen-sized root from AddScreen (or a 100 by 100 root from AddUi),
 * the controller on it, then HostKit.Wire to fill the controller's fields with named child parts.
 * The order of Wire calls matters: a call that places parts under a field's transform must come
 * after the call that set that field. A closing bare Wire fills only the fields still null, so
 * anything set by hand first is kept.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static HostKit;

/// <summary>
/// The dialog prefabs the maps open and the rows and cells they fill, each registered under the
/// name the game loads it by, each part named after its field (see HostKit.Wire). Parts that a
/// dialog shows or hides together sit under one object. Buttons the dialogs wire themselves get
/// no listener here.
/// </summary>
public static class MapDialogs
{
	public static void Register()
	{
		// The two names share one factory, so a starburst dialog is built exactly as a generic
		// one.
		Engine.RegisterPrefab("GenericDialogController", GenericDialog);
		Engine.RegisterPrefab("GenericStarburstDialog", GenericDialog);
		Engine.RegisterPrefab("LevelInfoDialogController", LevelInfoDialog);
		Engine.RegisterPrefab("LevelInfoHeroSelectionTableCellController", HeroCell);
		Engine.RegisterPrefab("HeroDetailDialogController", HeroDetailDialog);
		Engine.RegisterPrefab("OutOfCurrencyDialogController", OutOfCurrencyDialog);
		Engine.RegisterPrefab("QuestDialogController", () => Dialog<QuestDialogController>().gameObject);
		// The count is the number of texts under the picture: an item cell gets Text1 only, and a
		// story board gets Text1 to Text4.
		Engine.RegisterPrefab("ItemScrollCell", () => Panel("ItemScrollCell", 1));
		Engine.RegisterPrefab("StoryBoard", () => Panel("StoryBoard", 4));
		Engine.RegisterPrefab("RegionLockedDialogController", () => Dialog<RegionLockedDialogController>().gameObject);
		Engine.RegisterPrefab("StarGateDialogController", () => Dialog<StarGateDialogController>().gameObject);
		Engine.RegisterPrefab("HeroGateDialogController", () => Dialog<HeroGateDialogController>().gameObject);
		Engine.RegisterPrefab("LevelUpDialogController", () => Dialog<LevelUpDialogController>().gameObject);
		Engine.RegisterPrefab("ItemsObtainedDialogController", () => Dialog<ItemsObtainedDialogController>().gameObject);
		Engine.RegisterPrefab("CollectibleCompleteDialogController", () => Dialog<CollectibleCompleteDialogController>().gameObject);
		Engine.RegisterPrefab("DailyMysteryDialogController", () => Dialog<DailyMysteryDialogController>().gameObject);
		Engine.RegisterPrefab("LevelCompleteRewardRowController", () => Row<LevelCompleteRewardRowController>());
		Engine.RegisterPrefab("QuestCellController", () => Row<QuestCellController>());
	}

	private static T Dialog<T>() where T : Component
	{
		// Wire with no field names gives every public field that is still null a part under this
		// root.
		T dialog = AddScreen(typeof(T).Name).AddComponent<T>();
		Wire(dialog);
		return dialog;
	}

	private static GameObject Row<T>() where T : Component
	{
		// A row is not screen-sized; it keeps AddUi's default 100 by 100 at the origin.
		T row = AddUi<T>(typeof(T).Name, null);
		Wire(row);
		return row.gameObject;
	}

	/// <summary>
	/// A picture and texts in order, as an item cell (icon, count) or a story board shows them.
	/// </summary>
	private static GameObject Panel(string name, int texts)
	{
		GameObject panel = AddScreen(name);
		AddImage("Picture", panel.transform);
		for (int i = 1; i <= texts; i++)
		{
			AddLabel("Text" + i, panel.transform);
		}
		return panel;
	}

	private static GameObject GenericDialog()
	{
		GenericDialogController dialog = AddScreen("GenericDialog").AddComponent<GenericDialogController>();
		// okButton has to exist before the next call, which places buttonText under okButton's
		// transform.
		Wire(dialog, null, "messageText", "okButton");
		Wire(dialog, dialog.okButton.transform, "buttonText");
		// AddLabel leaves the text empty, so the caption is set here.
		dialog.buttonText.text = "OK";
		return dialog.gameObject;
	}

	/// <summary>
	/// The main panel above the hero list; close dismisses, as an inspector wires it.
	/// </summary>
	private static GameObject LevelInfoDialog()
	{
		LevelInfoDialogController dialog = AddScreen("LevelInfoDialog").AddComponent<LevelInfoDialogController>();
		Wire(dialog, null, "mainDialog", "closeButton");
		// A persistent listener stays on the button if the dialog calls RemoveAllListeners on it.
		dialog.closeButton.onClick.AddPersistentListener(dialog.Dismiss);
		Transform main = dialog.mainDialog.transform;
		Wire(dialog, main, "levelNameText");
		// Each call below places parts under a field that an earlier call set, so moving a call
		// above its parent's call fails on a null field.
		Wire(dialog, main, "instructionText", "itemScrollPanel", "heroRatingParent", "equipButton", "playButton", "autoPlayContainer");
		Wire(dialog, dialog.heroRatingParent.transform, "heroRatingText");
		Wire(dialog, dialog.equipButton.transform, "heroPip");
		Wire(dialog, dialog.heroPip.transform, "heroPipCount");
		Wire(dialog, dialog.playButton.transform, "costIcon", "costAmount");
		Wire(dialog, dialog.autoPlayContainer.transform, "autoPlayButton");
		// Both fields are arrays, so each gets two parts under the auto play button, for example
		// AutoPlayCostImages1 and AutoPlayCostImages2.
		Wire(dialog, dialog.autoPlayButton.transform, "autoPlayCostImages", "autoPlayCostTexts");
		dialog.mainDialogOffsetWithHeroSelect = new Vector3(0f, 200f, 0f);
		dialog.coloredImages = new List<Image> { AddImage("Background", main, "dialog_background") };
		dialog.normalColor = Color.white;
		dialog.endlessColor = Color.cyan;
		dialog.distressColor = Color.red;
		// Stars is in both hide lists, so it is hidden for distress levels and for endless levels.
		GameObject stars = AddImage("Stars", main, "level_stars").gameObject;
		dialog.distressObjects = new List<GameObject> { AddLabel("DistressBanner", main, 0f, 0f, "Distress").gameObject };
		dialog.endlessObjects = new List<GameObject> { AddLabel("EndlessBanner", main, 0f, 0f, "Endless").gameObject };
		dialog.distressHideObjects = new List<GameObject> { stars };
		dialog.endlessHideObjects = new List<GameObject> { stars };
		// These are the game's own types, so Part wires their public fields in turn.
		Wire(dialog, main, "leaderboardStandingUIController", "playerPreviewController");
		Wire(dialog, dialog.itemScrollPanel.transform, "itemScrollController");
		// This part sits on the dialog root, outside the main panel. The line after it points the
		// part back at the dialog.
		Wire(dialog, null, "levelInfoHeroSelectionController");
		dialog.levelInfoHeroSelectionController.levelInfoDialogController = dialog;
		return dialog.gameObject;
	}

	/// <summary>
	/// A hero in the level info list; the cell's button selects the hero.
	/// </summary>
	private static GameObject HeroCell()
	{
		// The button is the same 800 by 80 as the root and calls SelectHero as a persistent
		// listener.
		LevelInfoHeroSelectionTableCellController cell = AddUi<LevelInfoHeroSelectionTableCellController>("HeroCellRoot", null, 0f, 0f, 800f, 80f);
		AddButton("HeroCell", cell.transform, cell.SelectHero, 0f, 0f, 800f, 80f);
		cell.ownedObjects = new GameObject[] { AddUi("Owned", cell.transform) };
		cell.unownedObjects = new GameObject[] { AddUi("Unowned", cell.transform) };
		Wire(cell, cell.ownedObjects[0].transform, "ratingCountText");
		Wire(cell, cell.unownedObjects[0].transform, "costTexts", "costIcons");
		// Fills the cell's remaining null fields at its root. The owned and unowned arrays were
		// set above, so this call leaves them alone.
		Wire(cell);
		return cell.gameObject;
	}

	/// <summary>
	/// The build button sits under the parts an unowned hero shows, the evolve, armor and module
	/// buttons under those an owned one shows; each button holds its texts and costs.
	/// </summary>
	private static GameObject HeroDetailDialog()
	{
		HeroDetailDialogController dialog = AddScreen("HeroDetailDialog").AddComponent<HeroDetailDialogController>();
		// Each array holds one object, so showing or hiding it shows or hides every button placed
		// under it.
		dialog.ownedObjects = new GameObject[] { AddUi("Owned", dialog.transform) };
		dialog.unownedObjects = new GameObject[] { AddUi("Unowned", dialog.transform) };
		Wire(dialog, dialog.unownedObjects[0].transform, "buildButton");
		Wire(dialog, dialog.ownedObjects[0].transform, "evolveButton", "armorButton", "moduleButton");
		// The cost fields are arrays, so each button gets two cost texts and two cost icons.
		Wire(dialog, dialog.buildButton.transform, "buildButtonText", "buildCostTexts", "buildCostIcons");
		Wire(dialog, dialog.evolveButton.transform, "evolveButtonText", "evolveCostTexts", "evolveCostIcons");
		Wire(dialog, dialog.armorButton.transform, "armorButtonText", "armorLevelText", "armorCostTexts", "armorCostIcons");
		Wire(dialog, dialog.moduleButton.transform, "moduleButtonText", "moduleLevelText", "moduleCostTexts", "moduleCostIcons");
		Wire(dialog, null, "statsPanel");
		Wire(dialog, dialog.statsPanel.transform, "statNamesText", "statValuesText");
		Wire(dialog);
		return dialog.gameObject;
	}

	/// <summary>
	/// Each exchange and product slot's texts sit under its button.
	/// </summary>
	private static GameObject OutOfCurrencyDialog()
	{
		OutOfCurrencyDialogController dialog = AddScreen("OutOfCurrencyDialog").AddComponent<OutOfCurrencyDialogController>();
		// Both button fields are arrays, so each gets two buttons, for example ExchangeButtons1
		// and ExchangeButtons2. The loop below relies on exactly two.
		Wire(dialog, null, "exchangeButtons", "productButtons", "adButton");
		Wire(dialog, dialog.adButton.transform, "adAmountText");
		// Set by hand to length 2 to match the buttons. Because they are no longer null, the
		// closing Wire skips them.
		dialog.exchangeAmountTexts = new TextLocalizer[2];
		dialog.exchangeCostTexts = new TextLocalizer[2];
		dialog.exchangeCostIcons = new Image[2];
		dialog.productAmountTexts = new TextLocalizer[2];
		dialog.productPriceTexts = new TextLocalizer[2];
		for (int i = 0; i < 2; i++)
		{
			Transform exchange = dialog.exchangeButtons[i].transform;
			// The two exchange buttons each have an "Amount" child. Find then picks the one under
			// the second button with "Amount#2", because its search reaches the first button's
			// parts first.
			dialog.exchangeAmountTexts[i] = AddLabel("Amount", exchange);
			dialog.exchangeCostIcons[i] = AddImage("CostIcon", exchange);
			dialog.exchangeCostTexts[i] = AddLabel("Cost", exchange);
			dialog.productAmountTexts[i] = AddLabel("Amount", dialog.productButtons[i].transform);
			dialog.productPriceTexts[i] = AddLabel("Price", dialog.productButtons[i].transform);
		}
		Wire(dialog);
		return dialog.gameObject;
	}
}
