/*
 * Walks the world map, the regional map and their dialogs through boot and host commands (click,
 * press, drag, show), and checks printed dialogs, requests and node state. Won writes level
 * progress straight into User. Settle, called after it, gives both maps fresh unlock listeners.
 * Tests that leave Settle out, such as the world map one, see the unlocks announced. Node finds a
 * level's node on the regional map now loaded, and Drag presses, moves and releases the mouse over
 * 0.2 seconds of engine time.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The world and regional maps, the level info dialog, the hero detail and out-of-currency dialogs.
/// </summary>
public class MapScreensTests : GameTest
{
	/// <summary>
	/// Records a win on each level; the UI tutorials the wins open on the maps count as done.
	/// </summary>
	private static void Won(int difficulty, int stars, params string[] levelIds)
	{
		foreach (string levelId in levelIds)
		{
			User.Instance.UpdateLevelProgress(levelId, difficulty, stars, 30, 0, 100);
		}
		User.Instance.UITutorialsCompleted.UnionWith(MetaData.Instance.uiTutorialDefinitions.Keys);
	}

	/// <summary>
	/// Takes the lock snapshot a new session would, so the maps have no unlocks to announce.
	/// </summary>
	private static void Settle()
	{
		WorldMapController.UnlockListener = new UnlockListener();
		RegionalMapController.UnlockListener = new UnlockListener();
	}

	private static ItemDefinition Item(string name)
	{
		return MetaData.Instance.ItemDefinitionForName(name);
	}

	private static LevelNodeController Node(string levelId)
	{
		return Object.FindObjectOfType<RegionalMapController>().LevelNodeControllerForLevelDefinition(LevelDefinition.LevelDefinitionForId(levelId));
	}

	private static void Drag(Vector3 from, Vector3 to)
	{
		// The map decides between a click and a pan by how far the touch moved: below, a 40-point
		// drag opens a level and the 300-point ones pan.
		Engine.SetMouse(from, true);
		Engine.Advance(0.05f);
		Engine.SetMouse(to, true);
		Engine.Advance(0.05f);
		Engine.SetMouse(to, false);
		Engine.Advance(0.1f);
	}

	[Fact]
	public void WorldMapShowsRegionsAndOpensTheUnlockedOnes()
	{
		Boot();
		string map = Run("show WorldMap");
		Assert.Contains("RegionName \"Forest\"", map);
		Assert.Contains("StarText \"0/30\"", map);
		// The locked desert shows its lock sprite and hides the arrow, name and star count.
		Assert.Contains("region_desert at (8, 4)\n    Lock sprite=map_lock\n    inactive: SelectedArrow, RegionName, StarCount", map);
		// Dragging the map left brings the second region node within reach. Its locked dialog
		// closes both through AreaButton and through CloseButton.
		Assert.Contains("opened RegionLockedDialogController: The Brute", Run("drag -500 0", "click RegionNode#2"));
		Assert.Contains("closed RegionLockedDialogController", Run("press AreaButton"));
		Run("click RegionNode#2");
		Assert.Contains("closed RegionLockedDialogController", Run("press CloseButton"));

		// These four one-star wins give the 4/30 count checked later.
		Won(1, 1, "1", "2", "3", "4");
		string entered = Run("click RegionNode");
		Assert.Contains("scene: RegionalMap", entered);
		Assert.Equal("forest", Session.RegionDefinition.regionName);
		// Winning the locking level opens the desert: the forest announces it, and back on the world
		// map the desert is selected and entered.
		Assert.Contains("opened GenericDialogController: The Red Desert is now open! | Go!", entered);
		// Pressing Go plays the enter sound and makes the desert the session's region.
		Assert.Contains("sound: regionEnterSuccess", Run("press OkButton"));
		Assert.Equal("desert", Session.RegionDefinition.regionName);
		Assert.Contains("scene: WorldMap", Run("press CloseButton", "press WorldMapNavigation"));
		map = Run("show WorldMap");
		Assert.Contains("StarText \"4/30\"", map);
		// Back on the world map the desert is at full saturation and selected, its lock is hidden,
		// and it shows its own 0/12 stars.
		Assert.Contains("region_desert Saturation=1 at (8, 4)\n    SelectedArrow sprite=map_arrow\n    RegionName \"Desert\"\n    StarCount\n      StarText \"0/12\"\n    inactive: Lock", map);
	}

	[Fact]
	public void RegionalMapShowsNodesAndOpensWhatAClickAsks()
	{
		Boot();
		Won(1, 2, "1");
		string entered = Run("click RegionNode");
		// With level 1 won at two stars, entering the forest plays levelUnlocked and opens level
		// 2's info without a click.
		Assert.Contains("sound: levelUnlocked\n", entered);
		Assert.Contains("opened LevelInfoDialogController: The Long Road - Normal", entered);
		Run("press CloseButton");
		LevelNodeController first = Node("1");
		LevelNodeController second = Node("2");
		LevelNodeController third = Node("3");
		// Level 1 shows its second star filled, its third empty and no play arrow; level 2 is
		// open, with its arrow, number and highlight, and level 3 is locked with its number
		// hidden.
		Assert.Equal(new bool[] { true, true, false, true, false }, new bool[] { first.completedStarSprites[1].gameObject.activeSelf, first.unCompletedStarSprites[2].gameObject.activeSelf, first.playArrow.activeSelf, second.playArrow.activeSelf, second.lockedNode.activeSelf });
		Assert.Equal("2", second.levelText.text);
		Assert.True(third.lockedNode.activeSelf);
		Assert.False(third.levelText.gameObject.activeSelf);
		Assert.True(second.highlightGameObject.activeSelf);

		// Clicking level 1 moves the highlight from level 2 to it.
		Assert.Contains("opened LevelInfoDialogController: First Steps - Normal", Run("drag 700 0", "click LevelNode"));
		Assert.True(first.highlightGameObject.activeSelf);
		Assert.False(second.highlightGameObject.activeSelf);
		Run("press CloseButton");
		// Before level 2 is won, level 3 asks to beat the earlier levels. After that win the star
		// gate shows Chain Reaction needing 4 stars against 3 held (2 + 1).
		Assert.Contains("opened GenericDialogController: Beat the earlier levels", Run("drag -800 0", "click LevelNode#3"));
		Run("press OkButton");
		Won(1, 1, "2");
		Assert.Contains("opened StarGateDialogController: Chain Reaction | 4 | 3", Run("click LevelNode#3"));
		Run("press CloseButton");
		Assert.Contains("scene: WorldMap", Run("press WorldMapNavigation"));
		Run("click RegionNode");
		// After the region is entered again, level 3's node shows its gate and level 2's does not.
		Assert.True(Node("3").gate.activeSelf);
		Assert.False(Node("2").gate.activeSelf);
	}

	[Fact]
	public void AWinOpensEachUnlockedLevelInTurnThenThePlayedOne()
	{
		Boot();
		Won(1, 3, "1");
		Settle();
		// Level 2's info is opened and closed once, so level 2 is the level last played when the
		// map comes back.
		Run("click RegionNode", "click LevelNode#2", "press CloseButton");
		Won(1, 1, "2");
		NavigationUtility.GoToPreGameScene();
		// Winning level 2 unlocked Chain Reaction and Vex's Trial: each close opens the next, and
		// the level played, The Long Road, comes last.
		Assert.Contains("opened LevelInfoDialogController: Chain Reaction", Run("wait 1"));
		Assert.Contains("opened HeroGateDialogController: Vex's Trial", Run("press CloseButton"));
		Assert.Contains("opened LevelInfoDialogController: The Long Road", Run("press CloseButton"));
	}

	[Fact]
	public void LevelInfoShowsTheLevelSelectsHeroesAndPlays()
	{
		Boot();
		// Vex is owned before the dialog opens, so he appears as the second hero cell.
		User.Instance.HeroProgresses["Vex"] = new HeroProgress { heroName = "Vex" };
		Won(1, 1, "1", "2", "3");
		Settle();
		Run("click RegionNode");
		string info = Run("click LevelNode#4");
		Assert.Contains("opened LevelInfoDialogController: The Brute - Normal", info);
		Assert.Contains("Defeat 1 enemies | 5-10 | 1 | 1 | 1 | Recommended Hero Rating: 20 | Rook | Level 1 | 10 | Rook | 10 | Vex", info);
		// A distress call shows the info of the level it is played on, under that level's name alone.
		LevelInfoDialogController dialog = Object.FindObjectOfType<LevelInfoDialogController>();
		dialog.ShowWithDistressDefinition(MetaData.Instance.distressDefinitions["stranded"]);
		Assert.Equal("The Long Road", dialog.levelNameText.text);
		dialog.ShowWithLevelDefinition(LevelDefinition.LevelDefinitionForId("4"));
		// Selecting Vex sends the sync and makes him the current hero. Play then buys play_1 with
		// energy, leaving 9 of 10.
		Assert.Contains("request: SyncCurrentHeroCommand {\"hero\":\"Vex\"}", Run("press HeroCell#2"));
		Assert.Equal("Vex", User.Instance.CurrentHero);
		string play = Run("press PlayButton");
		Assert.Contains("request: PurchaseCommand {\"itemPriceId\":\"play_1\",\"category\":\"Use Energy\"}", play);
		Assert.Contains("scene: Game", play);
		Assert.Equal(9, Item("energy").Count);
	}

	[Fact]
	public void HeroDetailFromLevelInfoUpgradesAndBuildsHeroes()
	{
		Boot();
		User user = User.Instance;
		// After the evolution and armor upgrades, 500 coins remain, and building Vex from the
		// added parts uses them all.
		user.UpdateItemCount(Item("coins"), 400, "test");
		user.UpdateItemCount(Item("vex_part"), 10, "test");
		Won(1, 1, "1", "2", "3");
		Settle();
		Run("click RegionNode", "click LevelNode#4");
		Assert.Contains("opened HeroDetailDialogController: Power Up", Run("press EquipButton"));
		string upgraded = Run("press EvolveButton", "press ArmorButton");
		Assert.Contains("request: UpgradeHeroCommand {\"heroName\":\"Rook\"}", upgraded);
		Assert.Contains("request: UpgradeArmorCommand {\"heroName\":\"Rook\"}", upgraded);
		HeroProgress rook = user.GetHeroProgress("Rook");
		Assert.Equal(new int[] { 1, 1, 500 }, new int[] { rook.evolution, rook.armorLevel, Item("coins").Count });
		// Rook's rating reads 22 after the two upgrades.
		Assert.Contains("RatingText \"Hero Rating 22\"", Run("show HeroDetailDialogController(Clone)"));
		// The level info behind now shows a rating above the recommended 20.
		Assert.Contains("HeroRatingText \"Recommended Hero Rating: 20\" color=(0, 1, 0, 1)", Run("show HeroRatingParent"));
		Assert.Contains("request: BuildHeroCommand {\"heroName\":\"Vex\"}", Run("press NextButton", "press BuildButton"));
		Assert.True(user.OwnsHero("Vex"));
		Assert.Equal(0, Item("coins").Count);
	}

	[Fact]
	public void OutOfCurrencyExchangesOrShowsAnAdThenRetries()
	{
		Boot();
		User user = User.Instance;
		Run("click RegionNode", "click LevelNode", "press EquipButton");
		// With 300 coins taken away, the module upgrade cannot be paid, so the dialog opens. The
		// first exchange spends gems and the upgrade then goes through, leaving 10 gems and 350
		// coins.
		user.UpdateItemCount(Item("coins"), -300, "test");
		Assert.Contains("opened OutOfCurrencyDialogController: 500 | 10 | 2000 | 30 | Coins | 150", Run("press ModuleButton"));
		Assert.Contains("request: UpgradeModuleCommand", Run("press ExchangeButtons1"));
		Assert.Equal(new int[] { 1, 10, 350 }, new int[] { user.GetHeroProgress("Rook").moduleLevel, Item("gems").Count, Item("coins").Count });

		Run("press CloseButton");
		// With energy at 0, play opens the energy dialog. The ad grants 2, closing retries play,
		// which spends 1 and leaves 1, and ads are then unavailable.
		user.UpdateItemCount(Item("energy"), -10, "test");
		Assert.Contains("opened OutOfCurrencyDialogController: 5 | 5 | 2 | Energy | 1", Run("press PlayButton"));
		string watched = Run("press AdButton");
		Assert.Contains("request: WatchAdCommand", watched);
		Assert.Contains("opened ItemsObtainedDialogController: Energy | x2", watched);
		Assert.Contains("sound: levelInfoPlaySuccess", Run("press CloseButton"));
		Assert.Equal(1, Item("energy").Count);
		Assert.False(user.adSettings.available);
	}

	[Fact]
	public void LevelInfoColoursTheRatingAndLocksHeroesTheLevelDisallows()
	{
		Boot();
		User user = User.Instance;
		Won(2, 1, "1", "2", "3");
		Settle();
		user.LastSelectedGameDifficulty = MetaData.Instance.gameDifficultyDefinitions[2];
		Run("click RegionNode");
		Assert.Contains("The Brute - Hard", Run("click LevelNode#4"));
		LevelInfoDialogController info = Object.FindObjectOfType<LevelInfoDialogController>();
		HeroProgress rook = user.CurrentHeroProgress;
		// Hard asks for 20 at least and recommends 30; below the minimum, play asks for an upgrade.
		Assert.Equal(info.heroRatingUnmetColor, info.heroRatingText.color);
		Assert.Equal("Minimum Hero Rating: 20", info.heroRatingText.text);
		// Play stops before paying, so energy stays 10, and Ok opens the hero detail.
		Assert.Contains("opened GenericDialogController: Rook's Hero Rating is too low", Run("press PlayButton"));
		Assert.Equal(10, Item("energy").Count);
		Assert.Contains("opened HeroDetailDialogController", Run("press OkButton"));
		Run("press CloseButton");
		// 250 experience lifts Rook past the minimum of 20 but not to 30: the text turns to the
		// recommended rating in the unrecommended colour.
		rook.GainExperience(250);
		Assert.Equal(info.heroRatingUnrecommendedColor, info.heroRatingText.color);
		Assert.Equal("Recommended Hero Rating: 30", info.heroRatingText.text);
		// Armor and module upgrades alone keep the rating below 30; with evolution as well the
		// text takes the recommended colour.
		rook.armorLevel = rook.moduleLevel = 1;
		info.UpdateHeroRating();
		Assert.Equal(info.heroRatingUnrecommendedColor, info.heroRatingText.color);
		rook.evolution = 1;
		info.UpdateHeroRating();
		Assert.Equal(info.heroRatingRecommendedColor, info.heroRatingText.color);

		user.HeroProgresses["Vex"] = new HeroProgress { heroName = "Vex" };
		Run("press CloseButton");
		// Opening Vex's Trial makes Vex the current hero. The hero cell shows its disabled
		// overlay, and pressing it sends no sync and leaves Vex current.
		Assert.Contains("Vex's Trial - Hard", Run("click LevelNode#5"));
		Assert.Equal("Vex", user.CurrentHero);
		Assert.Contains("  DisabledGameObject\n", Run("show LevelInfoHeroSelectionTableCellController(Clone)"));
		Assert.DoesNotContain("SyncCurrentHeroCommand", Run("press HeroCell"));
		Assert.Equal("Vex", user.CurrentHero);
	}

	[Fact]
	public void NodesShowStarsPerDifficultyAndClicksCheckLockThenStarsThenHero()
	{
		Boot();
		User user = User.Instance;
		Won(1, 3, "1");
		Settle();
		Run("click RegionNode");
		LevelNodeController first = Node("1");
		LevelNodeController second = Node("2");
		// Three stars on Normal fill the third star sprite and hide its empty one.
		Assert.Equal(new bool[] { true, false }, new bool[] { first.completedStarSprites[2].gameObject.activeSelf, first.unCompletedStarSprites[2].gameObject.activeSelf });
		// Hard, open with those 3 stars, has none on level 1; a locked node shows no star at all.
		Session.GameDifficultyDefinition = MetaData.Instance.gameDifficultyDefinitions[2];
		Assert.Equal(new bool[] { false, true, false, false }, new bool[] { first.completedStarSprites[0].gameObject.activeSelf, first.unCompletedStarSprites[0].gameObject.activeSelf, second.completedStarSprites[0].gameObject.activeSelf, second.unCompletedStarSprites[0].gameObject.activeSelf });
		// Normal is restored so the clicks below use the difficulty the Won calls recorded.
		Session.GameDifficultyDefinition = MetaData.Instance.gameDifficultyDefinitions[1];

		// Level 5 asks for Vex; asking for stars as well shows which gate comes first.
		LevelDefinition.LevelDefinitionForId("5").requiredStarCount = 99;
		// The lock is checked first: level 2 is not yet won.
		Assert.Contains("opened GenericDialogController: Beat the earlier levels", Run("click LevelNode#5"));
		Run("press OkButton");
		Won(1, 1, "2");
		// With level 2 won the lock is passed, and 99 stars asked against 4 held shows the star
		// gate.
		Assert.Contains("opened StarGateDialogController: Vex's Trial | 99 | 4", Run("click LevelNode#5"));
		Run("press CloseButton");
		// Ungating level 5 passes its star gate, leaving the hero gate, whose HeroButton opens the
		// hero detail.
		user.UngatedLevels.Add("5");
		Assert.Contains("opened HeroGateDialogController: Vex's Trial | Vex", Run("click LevelNode#5"));
		Assert.Contains("opened HeroDetailDialogController", Run("press HeroButton"));
		Run("press CloseButton");
		// Owning Vex clears the last gate, and the level info opens.
		user.HeroProgresses["Vex"] = new HeroProgress { heroName = "Vex" };
		Assert.Contains("opened LevelInfoDialogController: Vex's Trial - Normal", Run("click LevelNode#5"));
	}

	[Fact]
	public void AShortTouchClicksAndALongerOnePansTheMapInsideItsArea()
	{
		Boot();
		Run("click RegionNode");
		Transform camera = Camera.main.transform;
		Vector3 node = Camera.main.WorldToScreenPoint(Node("1").transform.position);
		// A 300-point drag from the node pans the map instead of clicking, so no dialog opens.
		Drag(node, node + new Vector3(-300f, 300f, 0f));
		Assert.False(DialogController.DialogsActive);
		// 300 of the 1920 points a view 12 high spans; the forest is as tall as the view, so y stays.
		Assert.Equal(1.875f, camera.position.x, 3);
		Assert.Equal(0f, camera.position.y);
		node = Camera.main.WorldToScreenPoint(Node("1").transform.position);
		Drag(node, node + new Vector3(40f, 0f, 0f));
		// The 40-point touch is short enough to click node 1 and open its info, and the camera
		// then reads x 0.
		Assert.True(Object.FindObjectOfType<LevelInfoDialogController>().Showing);
		Assert.Equal(0f, camera.position.x);
		// With the info dialog showing, a further 300-point drag does not move the camera.
		Drag(node, node + new Vector3(-300f, 0f, 0f));
		Assert.Equal(0f, camera.position.x);
	}

	[Fact]
	public void EveryLevelNodeLiesInsideItsRegionsArea()
	{
		Boot();
		foreach (LevelDefinition level in MetaData.Instance.levelDefinitions.Values)
		{
			RegionDefinition region = level.RegionDefinition;
			// Each node must lie within half the region's map width and half its height of the
			// region's centre, on either side.
			Assert.InRange(level.xPosition, -region.mapWidth / 2f, region.mapWidth / 2f);
			Assert.InRange(level.yPosition, -region.mapHeight / 2f, region.mapHeight / 2f);
		}
	}
}
