/*
 * Drives whole battles through the BattleTest helpers. Boot starts the game, Battle starts a
 * level, and Run takes text commands such as tap, wait, press, click and show; the assertions
 * search the text it returns. The tests check that output, the state kept on User.Instance,
 * Time.timeScale, and the last BattleResultCommand request recorded by Server. Several tests give
 * the hero a Strength adder of 100 before fighting. Some tests seed UnityEngine.Random before
 * booting.
 */
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle's end and what surrounds it: winning, losing, pause, levelling up, endless waves, the
/// debug billboard, stars, drops and time effects.
/// </summary>
public class BattleEndTests : BattleTest
{
	/// <summary>
	/// Looked up on every access, so it reads whatever MetaData.Instance holds at that moment.
	/// </summary>
	private static ItemDefinition Coins
	{
		get { return MetaData.Instance.ItemDefinitionForName("coins"); }
	}

	/// <summary>
	/// Taps right each second until the battle has ended; gives what was printed.
	/// </summary>
	private string FightToTheEnd()
	{
		string printed = "";
		// Stops as soon as GameController.InGame turns false, or after 20 rounds of about one
		// waited second each, so a battle that never ends cannot keep the test running.
		for (int i = 0; i < 20 && GameController.InGame; i++)
		{
			printed += Run("tap right", "wait 1");
		}
		return printed;
	}

	private static JObject Result()
	{
		// Takes the most recent BattleResultCommand, so after a replay the newer battle's result
		// is read; Last throws if no such request was sent.
		return JObject.Parse(Server.Requests.Last(r => r.name == "BattleResultCommand").json);
	}

	private static Damage Hit(float strength)
	{
		// Only the strength changes between hits; the other Damage arguments stay fixed.
		return new Damage(strength, DamageType.normal, 0f, 0f, false);
	}

	[Fact]
	public void WinningRecordsAndSendsTheResultAndOpensTheNextLevel()
	{
		// Seeded before Boot, so random draws made during boot and the battle come out the same on
		// every run.
		UnityEngine.Random.InitState(3);
		Boot();
		User.Instance.tutorialsCompleted.Add("intro");
		Run("click RegionNode", "click LevelNode", "press PlayButton", "tap left", "tap left");
		// Just after the opening taps, pressing PauseButton only produces a "nothing active named"
		// message, and the test expects that message.
		Assert.Contains("nothing active named PauseButton", Run("press PauseButton"));
		// The Strength adder is keyed to this test object and lets FightToTheEnd finish the level
		// within its 20 rounds.
		Hero.playerValueArray.SetAdder(PlayerStat.Strength, 100f, this);
		// Read before the fight so the last assert can check old plus reported reward, e.g. 100
		// held and 12 reported must give 112.
		int coins = User.Instance.ItemCount(Coins);
		string end = FightToTheEnd();
		Assert.Contains("sound: levelUnlocked", end);
		Assert.Contains("opened LevelInfoDialogController: The Long Road", end);
		Assert.True(User.Instance.LevelProgress("1").Completed);
		JObject result = Result();
		Assert.True((bool)result["won"]);
		Assert.Equal(3, (int)result["stars"]);
		Assert.Equal(coins + (int)result["rewardCounts"]["coins"], User.Instance.ItemCount(Coins));
	}

	[Fact]
	public void LosingOffersTheRewardsTheMysteryAReplayAndTheWayBack()
	{
		Boot();
		User.Instance.UpdateLevelProgress("2", 1, 3, 10, 0, 0);
		// Starts from 50 gems; after the mystery purchase below, 10 must remain, so that purchase
		// takes 40.
		User.Instance.Items["gems"] = 50;
		Battle("3", 2f);
		// These 7 coins are what the defeat dialog must show as "x7".
		Game.battleReportBuilder.AddNeutralItemDefinition(Coins, 7);
		Hero.Annihilate(Hero);
		Assert.Contains("opened LevelDefeatDialogController", Run("wait 1"));
		string dialog = Run("show LevelDefeatDialogController(Clone)");
		// The show output quotes each label, hence the quotes in each expected string.
		foreach (string shown in new string[] { "\"Coins\"", "\"x7\"", "\"Speed Down\"", "\"90%\"", "\"Rook's Crate\"" })
		{
			Assert.Contains(shown, dialog);
		}
		Assert.False((bool)Result()["won"]);
		Assert.False(User.Instance.LevelProgress("3").Completed);
		Assert.Equal(1, User.Instance.LevelProgress("3").Attempts);
		Assert.Contains("request: PurchaseHeroUpsellMysteryCommand", Run("press MysteryButton", "wait 0.5"));
		Assert.Equal(10, User.Instance.Items["gems"]);
		GameController lost = Game;
		ItemDefinition energy = CurrencyConstants.Instance.EnergyItemDefinition;
		int energyLeft = User.Instance.ItemCount(energy);
		// A replay must cost exactly one energy and build a new GameController, which NotSame
		// checks.
		Assert.Contains("play_1", Run("press ReplayButton", "wait 2"));
		Assert.Equal(energyLeft - 1, User.Instance.ItemCount(energy));
		Assert.NotSame(lost, Game);
		Hero.Annihilate(Hero);
		Assert.Contains("scene: RegionalMap", Run("wait 1", "press ContinueButton"));
	}

	[Fact]
	public void AHeroBuiltJustBeforeABattlePlaysItsBoardBackOnTheMap()
	{
		Boot();
		User.Instance.UpdateItemCount(Coins, 500, "test");
		User.Instance.UpdateItemCount(MetaData.Instance.ItemDefinitionForName("vex_part"), 10, "test");
		Assert.True(User.Instance.BuildHero("Vex"));
		Battle("1", 2f);
		// Nothing plays on the story board during the battle; the "vex_built" board only appears
		// after Continue returns to the map.
		Assert.Equal(0, MonoBehaviorSingleton<StoryBoardController>.Instance.transform.childCount);
		Hero.Annihilate(Hero);
		Assert.Contains("StoryBoard vex_built", Run("wait 1", "press ContinueButton", "wait 1"));
	}

	[Fact]
	public void PauseStopsTheBattleAndResumingKeepsTheOtherSpeeds()
	{
		Boot();
		User.Instance.UpdateLevelProgress("1", 1, 3, 10, 0, 0);
		User.Instance.TimeScaleMultiplier = 1.2f;
		Battle("2", 2f);
		// The user's 1.2 multiplier shows directly as the battle's time scale.
		Assert.Equal(1.2f, Time.timeScale, 3);
		Assert.Contains("opened PauseGameDialogController", Run("press PauseButton"));
		Assert.Equal(0f, Time.timeScale);
		float time = Time.time;
		Vector3 position = Hero.CachedPosition;
		// Set while paused; after resuming, the scale becomes 1.2 × 0.5 = 0.6 rather than snapping
		// back to 1.2.
		GameController.gameSettings.SetMultiplier(GameSetting.TimeScale, 0.5f, Game);
		Run("wait 1");
		// Game time and the hero's position both stay frozen for the waited second while the pause
		// dialog is open.
		Assert.Equal(time, Time.time);
		Assert.Equal(position, Hero.CachedPosition);
		Assert.Contains("closed PauseGameDialogController", Run("press ResumeButton"));
		Assert.Equal(0.6f, Time.timeScale, 3);
		Assert.True(Hero.playerInput.enabled);
	}

	[Fact]
	public void LevellingUpInBattleWipesTheBoardAndShowsOnTheMap()
	{
		Boot();
		User.Instance.CurrentHeroProgress.experience = 95;
		Battle("1", 4f);
		// 95 plus 10 gives 105, which the next asserts expect to award one medal and then switch
		// the hero to its levelling state with every enemy cleared.
		Game.IncreaseExperience(10);
		Assert.Equal(1, Game.battleReportBuilder.rewardCounts["medal"]);
		Run("wait 0.1");
		Assert.Same(Hero.levelingState, Hero.State);
		Assert.Empty(GameController.obstacleMovementController.EnemyControllers);
		Hero.playerValueArray.SetAdder(PlayerStat.Strength, 100f, this);
		Assert.Contains("opened LevelUpDialogController", FightToTheEnd());
	}

	[Fact]
	public void ALevelUpInTheBattleThatOpensARegionShowsOnTheWorldMap()
	{
		Boot();
		foreach (string level in new string[] { "1", "2", "3" })
		{
			User.Instance.UpdateLevelProgress(level, 1, 3, 10, 0, 0);
		}
		User.Instance.UITutorialsCompleted.UnionWith(MetaData.Instance.uiTutorialDefinitions.Keys);
		User.Instance.tutorialsCompleted.Add("shooter");
		Battle("4", 2f);
		Game.IncreaseExperience(100);
		Hero.playerValueArray.SetAdder(PlayerStat.Strength, 100f, this);
		string fought = "";
		// Up to 40 rounds of one second each, alternating right and left taps, until the battle
		// ends.
		for (int i = 0; i < 40 && GameController.InGame; i++)
		{
			fought += Run("tap right", "wait 0.5", "tap left", "wait 0.5");
		}
		Assert.Contains("The Red Desert is now open!", fought);
		Assert.Contains("opened LevelUpDialogController", Run("press OkButton"));
	}

	[Fact]
	public void EndlessLevelShowsWavesAndScoreAndPaysEachWavesBonus()
	{
		Boot();
		UnityEngine.Random.InitState(5);
		Assert.Contains("opened LevelInfoDialogController: Endless Waves", Run("click RegionNode", "level endless"));
		Assert.Contains("scene: Game", Run("press PlayButton", "wait 2"));
		string hud = Run("show TopRightHud");
		Assert.Contains("WaveText \"1\"", hud);
		Assert.Contains("inactive: Stars, GameDifficultyText", hud);
		for (int i = 0; i < 10; i++)
		{
			// Ten segment steps take the endless level into its third wave.
			Game.GoToNextSegment();
		}
		// Reaching the third wave pays the bonus of the second.
		Assert.Equal(10, Game.WaveBonus);
		// Iterates a copy, so the enemy list may change while each enemy despawns.
		foreach (EnemyController enemy in GameController.obstacleMovementController.EnemyControllers.ToArray())
		{
			enemy.Despawn();
		}
		int score = Game.Score;
		Assert.Contains("WaveText \"3\"", Run("wait 0.1", "show Wave"));
		// The score rises by exactly the wave bonus of 10 once the third wave shows.
		Assert.Equal(score + 10, Game.Score);
		Assert.True(Game.endlessWaveController.Blocking);
		Hero.Annihilate(Hero);
		Assert.Contains("scene: RegionalMap", Run("wait 1"));
		// Even though the hero was annihilated, the endless result is reported as won, with
		// subwave 10, matching the ten segment steps above.
		Assert.True((bool)Result()["won"]);
		Assert.Equal(10, (int)Result()["subwave"]);
	}

	[Fact]
	public void DebugControllerShowsTheHerosStateAsItChanges()
	{
		Boot();
		Battle("1", 2f);
		Assert.Contains("attached PlayerDebugController to PlayerRook", Run("attach PlayerRook PlayerDebugController"));
		// A short wait lets the freshly attached debug controller write the current state name.
		Assert.Contains("\"" + Hero.State.StateName + "\"", Run("wait 0.05", "show StateText"));
		Hero.ReceiveDamage(Hit(1f), Hero);
		// One point of damage is enough to put the hero into its staggering state, and the label
		// follows at once.
		Assert.Contains("\"" + Hero.staggeringState.StateName + "\"", Run("show StateText"));
	}

	[Fact]
	public void StarsFollowTheHealthLostAndTheEndWaitsForDrops()
	{
		Boot();
		EnemyController grunt = Battle("1", 4f);
		for (int i = 0; i < 3; i++)
		{
			// Three kills with no health lost give the full 3 stars.
			Game.IncrementEnemyKilled(grunt);
		}
		Assert.Equal(3, Game.gameOver.StarCount);
		// Stars fall as health is lost: 3 after no damage, 2 after 50, and 1 after one more point.
		Hero.ReceiveDamage(Hit(50f), grunt);
		Assert.Equal(2, Game.gameOver.StarCount);
		Hero.ReceiveDamage(Hit(1f), grunt);
		Assert.Equal(1, Game.gameOver.StarCount);
		int coins = User.Instance.ItemCount(Coins);
		DropController.Drop(Coins, 3, grunt.MidPosition);
		Game.battleReportBuilder.AddNeutralItemDefinition(Coins, 2);
		// After 0.3 s the game is over, but no result has been sent yet; the result only arrives
		// within the following 2 s.
		Run("wait 0.3");
		Assert.True(Game.GameOver);
		Assert.DoesNotContain(Server.Requests, r => r.name == "BattleResultCommand");
		Assert.Contains("scene: RegionalMap", Run("wait 2"));
		Assert.Equal(1, (int)Result()["stars"]);
		// The reward is 5 coins: the 3 dropped plus the 2 added to the battle report.
		Assert.Equal(5, (int)Result()["rewardCounts"]["coins"]);
		Assert.Equal(coins + 5, User.Instance.ItemCount(Coins));
	}

	[Fact]
	public void TimeEffectsRampInHoldAndRampOut()
	{
		Boot();
		Battle("1", 2f);
		Assert.Equal(1f, Time.timeScale, 3);
		// The checks read the scale 0.1, 0.5, 0.9 and 1.05 s after registering: partway down
		// (about 0.8), held at 0.5, partway back up, then back to 1. Partway values are compared
		// to only two decimals.
		Game.cameraEffectsController.RegisterTimeScaleMultiplier(new EffectData(0.5f, 1f, 0.25f, 0.25f, -1f));
		Run("wait 0.1");
		Assert.Equal(0.8f, Time.timeScale, 2);
		Run("wait 0.4");
		Assert.Equal(0.5f, Time.timeScale, 3);
		Run("wait 0.4");
		Assert.Equal(0.8f, Time.timeScale, 2);
		Run("wait 0.15");
		Assert.Equal(1f, Time.timeScale, 3);
		Assert.NotNull(Game.cameraEffectsController.RegisterWidth(GameController.hitZoomData));
		// Registering the same hitZoomData a second time gives null; only the first registration
		// returns an effect.
		Assert.Null(Game.cameraEffectsController.RegisterWidth(GameController.hitZoomData));
		Assert.Equal(0.05f, EffectData.Trapezoid(2f, 1f, 0.9f).rampInDuration, 4);
	}
}
