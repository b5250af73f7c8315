/*
 * Checks hero progress, level and region unlocking and gating, star and mastery totals, and
 * MetaData's derived lookups. Small helpers fetch definitions by name or id, build a HeroProgress
 * with chosen fields that the user holds only once a test adds it, and flatten the fake server's
 * requests into one string. Tests change User.Instance directly or through its update methods and
 * then read the properties derived from it.
 */
using System.Collections.Generic;
using GameServer;
using Xunit;

/// <summary>
/// The player's hero and level records, the rules that derive from them, and MetaData's lookups.
/// </summary>
public class ProgressTests : GameTest
{
	private static ItemDefinition Item(string name)
	{
		return MetaData.Instance.ItemDefinitionForName(name);
	}

	private static GameDifficultyDefinition Difficulty(int id)
	{
		return MetaData.Instance.gameDifficultyDefinitions[id];
	}

	private static LevelDefinition Level(string id)
	{
		return LevelDefinition.LevelDefinitionForId(id);
	}

	private static HeroProgress Hero(string name, int experience = 0, int evolution = 0, int armorLevel = 0, int moduleLevel = 0)
	{
		return new HeroProgress { heroName = name, experience = experience, evolution = evolution, armorLevel = armorLevel, moduleLevel = moduleLevel };
	}

	private static string RequestNames()
	{
		List<string> names = new List<string>();
		foreach (ReceivedRequest request in Server.Requests)
		{
			// A purchase is listed by its JSON so the price id and category can be checked; other
			// requests go by name.
			names.Add(request.name == "PurchaseCommand" ? request.json : request.name);
		}
		return string.Join(" ", names);
	}

	[Fact]
	public void OwnedHeroTakesItsTablesAndUpgradesPayTheirPrices()
	{
		Boot();
		User user = User.Instance;
		HeroProgress rook = user.CurrentHeroProgress;
		Assert.Equal("Rook", rook.heroName);
		// A new Rook starts at level 0, rating 10, health 100 and strength 10.
		Assert.Equal(new float[] { 0, 10, 100, 10 }, new float[] { rook.Level, rook.HeroRating, rook.PlayerValueArray.MaxHealth, rook.PlayerValueArray.Strength });

		// 300 experience passes the level 2 threshold of 250, raising health to 140 and strength
		// to 14.
		rook.GainExperience(300);
		Assert.Equal(new float[] { 2, 20, 140, 14 }, new float[] { rook.Level, rook.HeroRating, rook.PlayerValueArray.MaxHealth, rook.PlayerValueArray.Strength });

		Assert.True(rook.EvolveHero());
		Assert.True(rook.UpgradeArmor());
		// Evolving and upgrading armor spend the core and armor parts and leave 100 coins.
		Assert.Equal(new int[] { 1, 1, 100, 0, 0 }, new int[] { rook.evolution, rook.armorLevel, Item("coins").Count, Item("core_part").Count, Item("armor_part").Count });
		// Compared to three decimal places, as a float derived from several tables.
		Assert.Equal(154f, rook.PlayerValueArray.MaxHealth, 3);
		Assert.Equal(33, rook.HeroRating);

		// Module upgrade fails for lack of resources and leaves the level at 0; coins and Vex
		// parts are then added.
		Assert.False(rook.UpgradeModule());
		Assert.Equal(0, rook.moduleLevel);
		user.UpdateItemCount(Item("coins"), 550, "test");
		user.UpdateItemCount(Item("vex_part"), 10, "test");
		// Animation and particle paths switch from the Default to the Module variant once the
		// module is upgraded.
		Assert.Equal(new string[] { "Rook/Default/Idle", "Rook/Default/AttackUltraIntro", "Rook/Default/AttackUltra" }, new string[] { rook.IdleAnimation, rook.UltraIntroParticleString, rook.UltraParticleString });
		Assert.True(rook.UpgradeModule());
		Assert.Equal(new string[] { "Rook/Module/Idle", "Rook/Module/AttackUltraIntro", "Rook/Module/AttackUltra" }, new string[] { rook.IdleAnimation, rook.UltraIntroParticleString, rook.UltraParticleString });
		Assert.True(user.BuildHero("Vex"));
		// A short wait lets the build finish before its spent coins and parts are counted.
		Run("wait 0.1");
		// The module upgrade and the build together use all 650 coins and every module and Vex
		// part.
		Assert.Equal(new int[] { 1, 0, 0, 0 }, new int[] { rook.moduleLevel, Item("coins").Count, Item("module_part").Count, Item("vex_part").Count });
		Assert.Equal("Vex", user.CurrentHero);
		// Each upgrade sends its purchase before its command, and the build adds its own command
		// last.
		Assert.Equal("{\"itemPriceId\":\"evolve_1\",\"category\":\"Evolve Hero\"} UpgradeHeroCommand {\"itemPriceId\":\"armor_1\",\"category\":\"Upgrade Armor\"} UpgradeArmorCommand "
			+ "{\"itemPriceId\":\"module_1\",\"category\":\"Upgrade Module\"} UpgradeModuleCommand BuildHeroCommand", RequestNames());
	}

	[Fact]
	public void HeroDetailStatsTakeInArmorAndModuleAsTheyRise()
	{
		Boot();
		HeroProgress rook = User.Instance.CurrentHeroProgress;
		List<string> before = rook.StatFormattedValues;
		Assert.True(rook.UpgradeArmor());
		Assert.True(rook.UpgradeModule());
		List<string> after = rook.StatFormattedValues;
		// Strength, Armor and Deflect, as the battle's array has them.
		Assert.Equal(new string[] { "10", "0", "0.1", "15", "20", "0.15" }, new string[] { before[4], before[5], before[13], after[4], after[5], after[13] });
	}

	[Fact]
	public void WinningLevelsUnlocksTheChildTheDifficultyAndTheSecondRegion()
	{
		Boot();
		User user = User.Instance;
		RegionDefinition forest = RegionDefinition.RegionDefinitionForName("forest");
		RegionDefinition desert = RegionDefinition.RegionDefinitionForName("desert");
		// Before any win, level 2 is closed on normal and the forest's hard difficulty is locked.
		Assert.False(Level("2").UnlockedForGameDifficulty(Difficulty(1)));
		Assert.False(forest.UnlockedDifficulty(Difficulty(2)));
		Run("click RegionNode");

		// Three stars on level 1 at normal.
		user.UpdateLevelProgress("1", 1, 3, 40, 0, 100);
		// Returning to the pre-game scene opens the level info dialog again on normal.
		NavigationUtility.GoToPreGameScene();
		string back = Run("wait 0.5");
		Assert.Equal(3, Level("1").StarCount(Difficulty(1)));
		Assert.True(Level("2").UnlockedForGameDifficulty(Difficulty(1)));
		Assert.True(forest.UnlockedDifficulty(Difficulty(2)));
		Assert.Contains("opened LevelInfoDialogController: The Long Road - Normal", back);
		// Level 3 waits on total stars and level 5 on owning a hero.
		Assert.True(Level("3").GatedByStarCount);
		Assert.True(Level("5").GatedByHero);

		// One star each on levels 2 and 3 lifts level 3's star gate, but the desert stays locked
		// until level 4 is won.
		user.UpdateLevelProgress("2", 1, 1, 40, 0, 100);
		user.UpdateLevelProgress("3", 1, 1, 40, 0, 100);
		// The daily mystery's tour, which level 2 opens on the maps, is taken as done.
		user.UITutorialsCompleted.Add("DailyMysteryTutorial");
		Assert.False(Level("3").GatedByStarCount);
		Assert.False(desert.Unlocked);
		user.UpdateLevelProgress("4", 1, 1, 40, 0, 100);
		Assert.True(desert.Unlocked);
		// Entering the world map now plays the region's success sound and lands on the desert's
		// regional map.
		NavigationUtility.GoToWorldMap();
		Assert.Contains("sound: regionEnterSuccess", Run("wait 1"));
		Assert.Equal("RegionalMap", MonoBehaviorSingleton<SceneController>.Instance.CurrentScene);
		Assert.Same(desert, Session.RegionDefinition);

		// Owning Vex lifts level 5's gate.
		user.HeroProgresses["Vex"] = Hero("Vex");
		Assert.False(Level("5").Gated);
	}

	[Fact]
	public void HeroProgressReadsItsTablesUpToTheirEdges()
	{
		Boot();
		// Level is the first index whose threshold passes the experience, capped at the last index.
		int[] experiences = { 0, 99, 100, 499, 500, 5000 };
		int[] levels = { 0, 0, 1, 2, 3, 3 };
		for (int i = 0; i < experiences.Length; i++)
		{
			Assert.Equal(levels[i], Hero("Rook", experiences[i]).Level);
		}
		// 50 is halfway from 0 to 100, and 175 halfway from 100 to 250; 250 just starts level 2,
		// so it reads 0.
		Assert.Equal(0.5f, Hero("Rook", 50).PercentToNextLevel);
		Assert.Equal(0.5f, Hero("Rook", 175).PercentToNextLevel);
		Assert.Equal(0f, Hero("Rook", 250).PercentToNextLevel);
		// The last level has no next one, whatever experience is past its threshold.
		Assert.Equal(0f, Hero("Rook", 5000).PercentToNextLevel);

		// Ratings: the last evolution entries, then past every table, where the evolution adder
		// drops to 0 while the multiplier and the armor adder keep their last entries.
		Assert.Equal(39, Hero("Rook", 0, 3, 1).HeroRating);
		Assert.Equal(26, Hero("Rook", 0, 9, 9).HeroRating);

		// Vex's active ability has magnitude and duration 0 at module level 1: locked until level 2.
		bool[] active = { false, false, true, true };
		bool[] passive = { false, true, true, true };
		int[] moduleLevels = { 0, 1, 2, 9 };
		for (int i = 0; i < moduleLevels.Length; i++)
		{
			HeroProgress vex = Hero("Vex", 0, 0, 0, moduleLevels[i]);
			Assert.Equal(active[i], vex.ModuleActiveAbilityAvailable);
			Assert.Equal(passive[i], vex.ModulePassiveAbilityAvailable);
		}
		// The short description names the module level the ability opens at, in red markup.
		Assert.Equal("<color=#FF1111>Mod. 2</color>", Hero("Vex").ModuleActiveAbilityShortDescriptionWithLevel);
	}

	[Fact]
	public void LevelsUnlockAndGateByTheirRules()
	{
		Boot();
		User user = User.Instance;
		GameDifficultyDefinition normal = Difficulty(1);
		GameDifficultyDefinition hard = Difficulty(2);
		RegionDefinition forest = RegionDefinition.RegionDefinitionForName("forest");
		RegionDefinition desert = RegionDefinition.RegionDefinitionForName("desert");

		// Hard opens when the region's stars on all difficulties reach its lock of 3.
		user.UpdateLevelProgress("1", 1, 2, 0, 0, 0);
		Assert.False(Level("1").UnlockedForGameDifficulty(hard));
		user.UpdateLevelProgress("1", 1, 3, 0, 0, 0);
		Assert.True(Level("1").UnlockedForGameDifficulty(hard));
		// A child needs its parent's star on the same difficulty.
		Assert.True(Level("2").UnlockedForGameDifficulty(normal));
		Assert.False(Level("2").UnlockedForGameDifficulty(hard));
		// The arrow shows on level 2, open with no progress, and not on level 1, which has its
		// stars.
		Assert.True(Level("2").ShowPlayArrowForGameDifficulty(normal));
		Assert.False(Level("1").ShowPlayArrowForGameDifficulty(normal));

		Assert.True(Level("3").GatedByStarCount);
		// An ungated entry overrides the star gate; it is removed so later checks see the rule
		// alone.
		user.UngatedLevels.Add("3");
		Assert.False(Level("3").Gated);
		user.UngatedLevels.Remove("3");

		// A locked region keeps every difficulty locked; its locking level counts on any difficulty.
		Assert.False(desert.UnlockedDifficulty(normal));
		// One star on level 4 at hard brings the region's stars to four, lifting level 3's gate
		// and opening the desert on normal, though not on hard.
		user.UpdateLevelProgress("4", 2, 1, 0, 0, 0);
		Assert.False(Level("3").GatedByStarCount);
		Assert.True(desert.UnlockedDifficulty(normal));
		Assert.False(desert.UnlockedDifficulty(hard));
		Assert.True(Level("6").UnlockedForGameDifficulty(normal));

		Assert.True(Level("5").Gated);
		user.HeroProgresses["Vex"] = Hero("Vex");
		Assert.False(Level("5").Gated);

		List<LevelDefinition> sorted = new List<LevelDefinition>(forest.LevelDefinitions.Values);
		sorted.Sort();
		List<string> ids = new List<string>();
		foreach (LevelDefinition levelDefinition in sorted)
		{
			ids.Add(levelDefinition.id);
		}
		// LevelDefinition's own ordering puts 5 before 4, so the sort is not by id.
		Assert.Equal("1 2 3 5 4", string.Join(" ", ids));
	}

	[Fact]
	public void LevelProgressSumsStarsAndMastery()
	{
		Boot();
		LevelProgress progress = User.Instance.LevelProgress("2");
		Assert.False(progress.Completed);
		// Two normal runs keep the best stars, 2, and count two tries.
		progress.Update(1, 2, 40, 0, 10);
		progress.Update(1, 1, 30, 0, 5);
		Assert.Equal(new int[] { 2, 2 }, new int[] { progress.StarCount(1), progress.TriesCount(1) });
		progress.Update(2, 3, 50, 0, 10);
		// 2 stars on normal plus 3 on hard make 5 over 3 attempts.
		Assert.Equal(new int[] { 5, 3 }, new int[] { progress.CompletedStarCount, progress.Attempts });
		// Three stars master a difficulty; two do not.
		Assert.True(progress.Mastered(2));
		Assert.False(progress.Mastered(1));
		Assert.True(progress.MasteredAnyDifficulty());
		Assert.False(progress.MasteredAllDifficulties());
		progress.Update(1, 3, 50, 0, 10);
		Assert.True(progress.MasteredAllDifficulties());

		User.Instance.UpdateLevelProgress("1", 1, 1, 0, 0, 0);
		RegionDefinition forest = RegionDefinition.RegionDefinitionForName("forest");
		// Level 1 adds 1 to level 2's 6, so the user has 7 stars, 4 of them on normal: level 2's 3
		// and level 1's 1.
		Assert.Equal(7, User.Instance.CompletedStarCount);
		Assert.Equal(new int[] { 7, 4, 30 }, new int[] { forest.CompletedStarCount, forest.CompletedStarCountForDifficulty(Difficulty(1)), forest.MaximumStarCount });
		// Level 2 can hold 3 stars on each of two difficulties; the endless level holds none.
		Assert.Equal(new int[] { 6, 0 }, new int[] { Level("2").MaximumStarCount, Level("endless").MaximumStarCount });
	}

	[Fact]
	public void MetaDataFindsExchangesAndProductsByTheItemTheyGive()
	{
		Boot();
		MetaData metaData = MetaData.Instance;
		// Smaller offers added last, to be sorted first.
		metaData.itemPriceDefinitions["coins_100"] = new ItemPriceDefinition { id = "coins_100", purchase = new Dictionary<string, int> { { "coins", 100 } }, cost = new Dictionary<string, int> { { "gems", 3 } } };
		metaData.productDefinitions["gems_tiny"] = new ProductDefinition { id = "gems_tiny", purchase = new Dictionary<string, int> { { "gems", 10 } } };
		// The lookups are rebuilt from the definitions, so the added entries appear only after
		// this call.
		metaData.DeriveData();
		List<string> ids = new List<string>();
		foreach (ItemPriceDefinition exchange in metaData.ItemPriceDefinitionExchanges[Item("coins")])
		{
			ids.Add(exchange.id);
		}
		foreach (ProductDefinition product in metaData.ProductsForItem[Item("gems")])
		{
			ids.Add(product.id);
		}
		Assert.Equal("coins_100 coins_500 coins_2000 gems_tiny gems_small gems_large", string.Join(" ", ids));
		// Prices that cost or give several items are no exchange, a product giving several no offer.
		Assert.False(metaData.ItemPriceDefinitionExchanges.ContainsKey(Item("armor_part")));
		Assert.False(metaData.ProductsForItem.ContainsKey(Item("coins")));
		// Energy's first exchange is energy_5.
		Assert.Equal("energy_5", metaData.ItemPriceDefinitionExchanges[Item("energy")][0].id);
	}
}
