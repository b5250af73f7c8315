/*
 * Drives battles in the Game scene and checks the state of Game, Hero and the enemies. Some tests
 * boot the game and reach the battle through host commands (region and level clicks, taps, waits);
 * others load a level at once through Battle. Seeding UnityEngine.Random first makes spawns and
 * rolls repeat, so the asserted counts, scores and health stay fixed. Place moves an actor
 * relative to the hero and refreshes the obstacles, so range and accuracy checks can follow
 * without running a frame.
 */
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle: a level fought with taps, auto-play, a module's ability, goals and segments, the
/// combat rules and the value arrays.
/// </summary>
public class BattleTests : BattleTest
{
	/// <summary>
	/// Puts an actor one unit deep so that gap lies between its edge and the hero's, on his right.
	/// </summary>
	private static void Place(ActorController actor, float gap)
	{
		// Adding 1 to the gap turns the edge-to-edge distance into one between centres: with the
		// hero at x 0 and a gap of 3.5, the actor's centre goes to x 4.5.
		actor.CachedPosition = new Vector3(Hero.CachedPosition.x + gap + 1f, 0f, 0f);
		// Refreshing the obstacles here lets the following range, accuracy or tap checks use the
		// moved position, even where no frame runs in between.
		GameController.obstacleMovementController.UpdateObstacles();
	}

	[Fact]
	public void FirstLevelIsWonByTappingTheGruntsAsTheyCome()
	{
		UnityEngine.Random.InitState(3);
		Boot();
		// The two left taps come before the description is shown, and the description carries the
		// level's goal of three kills.
		Assert.Contains("\"Defeat 3 enemies\"", Run("click RegionNode", "click LevelNode", "press PlayButton", "tap left", "tap left", "show LevelDescription"));
		Assert.Contains("opened TutorialDialogController: Strike", Run("wait 5"));
		EnemyController grunt = Object.FindObjectOfType<EnemyController>();
		// The grunt comes in on the hero's right, so right taps are the ones that can reach it.
		Assert.True(grunt.CachedPosition.x > Hero.CachedPosition.x);
		// The tutorial's tap only ends its step: the next step clears the queued attack.
		Run("tap right", "wait 0.5", "press ContinueButton", "tap right", "wait 0.2");
		// One right tap after the tutorial step counts as a single hit: the combo is 1 and the
		// grunt has lost health.
		Assert.Equal(1, Game.ComboCount);
		Assert.True(grunt.Health < grunt.MaxHealth);
		// At most 20 rounds of tap and wait bound the test, and the loop stops as soon as the
		// battle ends.
		for (int i = 0; i < 20 && GameController.InGame; i++)
		{
			Run("tap right", "wait 1");
		}
		// The last BattleResultCommand the Server recorded carries the outcome, and 30 is both the
		// score it reports and the experience the hero now has.
		JObject result = JObject.Parse(Server.Requests.Last(r => r.name == "BattleResultCommand").json);
		Assert.True((bool)result["won"]);
		Assert.Equal(30, (int)result["score"]);
		Assert.Equal(30, User.Instance.CurrentHeroProgress.experience);
	}

	[Fact]
	public void AutoPlayChosenInLevelInfoAttacksByItself()
	{
		UnityEngine.Random.InitState(3);
		Boot();
		foreach (string level in new string[] { "1", "2", "3" })
		{
			// Levels 1 to 3 are recorded as won before the region is entered, and the two map
			// tutorials are marked done.
			User.Instance.UpdateLevelProgress(level, 1, 3, 10, 0, 0);
		}
		User.Instance.UITutorialsCompleted.UnionWith(new string[] { "DailyMysteryTutorial", "CollectQuestTutorial" });
		Assert.Contains("autoplay_1", Run("click RegionNode", "press CloseButton", "press AutoPlayButton", "wait 6"));
		// Within 6 seconds, with no tap made, auto-play has killed at least one enemy and holds a
		// combo.
		Assert.True(Game.EnemiesKilled > 0 && Game.ComboCount > 0);
		// An attack queued by hand during auto-play is not kept: the queue stays empty right
		// after.
		Hero.EnqueueAttack(Attack.left);
		Assert.Empty(Hero.attackQueue);
	}

	[Fact]
	public void UpgradedModuleActivatesItsAbilityWhenRecharged()
	{
		UnityEngine.Random.InitState(3);
		Boot();
		User.Instance.tutorialsCompleted.Add("intro");
		// The module is upgraded from the hero detail, and UpgradeModuleCommand reaches the
		// server; the cooldown is then set to 1 before play.
		Assert.Contains("request: UpgradeModuleCommand", Run("click RegionNode", "click LevelNode", "press EquipButton", "press ModuleButton", "press CloseButton"));
		User.Instance.CurrentHeroProgress.moduleAbilityCooldown = 1;
		Run("press PlayButton", "tap left", "tap left", "wait 4.5");
		// Until the first right tap, 4.5 seconds into the level, the ability is off; that tap
		// turns it on.
		Assert.False(Hero.ActiveAbilityActive);
		string shown = Run("tap right", "wait 0.3", "show AbilityDescription");
		Assert.True(Hero.ActiveAbilityActive);
		Assert.Contains("\"Time Slow\"", shown);
		Assert.Contains("for 3s\"", shown);
		// Time Slow halves the enemy's time scale, to 0.5.
		Assert.Equal(0.5f, Object.FindObjectOfType<EnemyController>().TimeScale);
	}

	[Fact]
	public void KillGoalsCountTheirEnemiesAndABlockingSegmentHoldsTheLevelGoal()
	{
		Boot();
		EnemyController grunt = Battle("4", 4f);
		// A brute is taken from the pool at x 30 and spawned from its definition, so it can be
		// counted as a kill next to the grunt.
		EnemyController brute = MonoBehaviorSingleton<GameObjectPool>.Instance.Retrieve("Brute", new Vector3(30f, 0f, 0f), "brute").GetComponent<EnemyController>();
		brute.Spawn(MetaData.Instance.enemyDefinitions["brute"], -1);
		// Two grunt kills leave KillGoalEnemiesKilled at 0, so only the brute counts toward the
		// kill goal.
		Game.IncrementEnemyKilled(grunt);
		Game.IncrementEnemyKilled(grunt);
		Assert.Equal(0, Game.KillGoalEnemiesKilled);
		Game.IncrementEnemyKilled(brute);
		// The brute's kill alone leaves LevelGoalMet false, and one more grunt kill sets it; the
		// score after these four kills is 130.
		Assert.False(Game.LevelGoalMet);
		Game.IncrementEnemyKilled(grunt);
		Assert.True(Game.LevelGoalMet);
		Assert.Equal(130, Game.Score);
	}

	[Fact]
	public void DistanceMovesThroughSegmentsAndComboSpeedsTheHeroOnACurve()
	{
		Boot();
		Battle("2", 2f);
		// Level 2 starts in segment 2a, and moving the hero to x 31 then running a short frame
		// puts him in 2b.
		Assert.Equal("2a", Game.CurrentSegment.id);
		Hero.CachedPosition = new Vector3(31f, 0f, 0f);
		Run("wait 0.05");
		Assert.Equal("2b", Game.CurrentSegment.id);
		Assert.False(Game.LevelGoalMet);
		// Rook's extra speed is 2 * (1 - 10 / (combo + 10)) and his extra stagger half that.
		Game.ComboCount = 10;
		// Worked through: at combo 10 the extra speed is 2 * (1 - 10 / 20) = 1 on a base of 3, and
		// the extra stagger is 0.5 on a base of 1; at combo 30 it is 2 * (1 - 10 / 40) = 1.5,
		// giving 4.5.
		Assert.Equal(4f, Hero.MoveSpeed, 3);
		Assert.Equal(1.5f, Hero.StaggerForce, 3);
		Assert.Contains("\"Great!\"", Run("show ComboCallout"));
		Game.ComboCount = 30;
		Assert.Equal(4.5f, Hero.MoveSpeed, 3);
		// With ComboRetentionMultiplier added at 0.25, a reset keeps a quarter of the combo: 30 *
		// 0.25 = 7.5 comes out as 8, while maxComboCount still holds 30.
		GameController.gameSettings.SetAdder(GameSetting.ComboRetentionMultiplier, 0.25f, this);
		Game.ResetComboCount();
		Assert.Equal(8, Game.ComboCount);
		Assert.Equal(30, Game.maxComboCount);
		// No frame runs between this move and the check, so LevelGoalMet reads the hero's position
		// at once; x 61 lies past the level's end.
		Hero.CachedPosition = new Vector3(61f, 0f, 0f);
		Assert.True(Game.LevelGoalMet);
	}

	[Fact]
	public void TapsHitInRangeMissOutsideItAndAccuracyFollowsTheGap()
	{
		Boot();
		EnemyController grunt = Battle("1", 4f);
		Place(grunt, 3.5f);
		Hero.FindAttemptAttackAccuracy();
		// Halving the gap from 3.5 to 1.75 halves the accuracy, from 1 to 0.5.
		Assert.Equal(1f, Hero.AttemptAttackAccuracy, 3);
		// The same grunt, nearer: each attempt takes the gap it has then.
		Place(grunt, 1.75f);
		Hero.FindAttemptAttackAccuracy();
		Assert.Equal(0.5f, Hero.AttemptAttackAccuracy, 3);
		// A gap of 1.75 is inside attack range; 3.4 is outside it but still inside the longer
		// targeting range.
		Assert.True(Hero.InAttackRange(grunt));
		Place(grunt, 3.4f);
		Assert.False(Hero.InAttackRange(grunt));
		Assert.True(Hero.InTargetingRange(grunt));
		// A tenfold range multiplier is capped by the camera width, so after one frame the range
		// reads 6.
		Hero.playerValueArray.SetMultiplier(PlayerStat.AttackRange, 10f, this);
		Run("wait 0.02");
		// Range and targeting length fit in half the camera width less half the hero: 8 - 0.5.
		Assert.Equal(6f, Hero.AttackRange, 3);
		// Unsetting this test's source brings the range back before the taps below.
		Hero.playerValueArray.UnsetSource(this);
		// The first tap at a gap of 8 counts no miss. After a hit at a gap of 1 has started a
		// combo, the same tap at 8 is a miss: it plays rook_daze, dazes the hero and drops the
		// combo to 0.
		Place(grunt, 8f);
		Run("tap right", "wait 0.3");
		Assert.Equal(0, Hero.totalMisses);
		Place(grunt, 1f);
		Run("tap right", "wait 0.5");
		Assert.Equal(1, Game.ComboCount);
		Assert.True(grunt.Health < grunt.MaxHealth);
		Place(grunt, 8f);
		Assert.Contains("sound: rook_daze", Run("tap right", "wait 0.2"));
		Assert.Equal(1, Hero.totalMisses);
		Assert.Same(Hero.dazedState, Hero.State);
		Assert.Equal(0, Game.ComboCount);
	}

	[Fact]
	public void StrikesTakeArmorFirstAndNeverSpillIntoHealth()
	{
		Boot();
		User.Instance.CurrentHeroProgress.armorLevel = 1;
		EnemyController grunt = Battle("1", 4f);
		// Armor level 1 gives 20 armor, and a grunt strike takes 5 of it (20 to 15) while health
		// stays 100.
		Assert.Equal(20f, Hero.Armor, 3);
		grunt.Strike();
		Assert.Equal(15f, Hero.Armor, 3);
		Assert.Equal(100f, Hero.Health, 3);
		// 30 damage against the 15 armor left takes the armor to 0 and drops the other 15, so
		// health is still 100.
		Hero.ReceiveDamage(new Damage(30f, DamageType.normal, 0f, 0f, false), grunt);
		Assert.Equal(0f, Hero.Armor, 3);
		Assert.Equal(100f, Hero.Health, 3);
		// With the armor gone, the next 5-point strike lands on health, which is 95, and
		// totalHealthDamage counts those 5.
		grunt.Strike();
		Assert.Equal(95f, Hero.Health, 3);
		Assert.Equal(5f, Hero.totalHealthDamage, 3);
	}

	[Fact]
	public void BoltsSlowWithTheHerosReactionAndAHitSendsThemBack()
	{
		Boot();
		EnemyController grunt = Battle("1", 4f);
		ProjectileDefinition bolt = MetaData.Instance.projectileDefinitions["bolt"];
		Place(grunt, 3f);
		ProjectileController first = ProjectileController.SpawnProjectile(bolt, grunt, true);
		// Speed 6 times the default reaction time 10 over 10 plus the hero's reaction time.
		Assert.Equal(5f, first.MoveSpeed, 3);
		// The speed is read from the hero's stats at each access: raising his reaction time from 2
		// to 10 turns the same bolt's speed from 6 * 10 / 12 = 5 into 6 * 10 / 20 = 3.
		Hero.playerValueArray.SetAdder(PlayerStat.ReactionTime, 8f, this);
		Assert.Equal(3f, first.MoveSpeed, 3);
		// The tap sends the bolt back: it stops targeting the player, turns to direction 1 and
		// moves at 9.
		Run("tap right");
		Assert.False(first.targetingPlayer);
		Assert.Equal(1, first.Direction);
		Assert.Equal(9f, first.MoveSpeed, 3);
		Run("wait 1");
		// Within a second the returned bolt has hurt the grunt and left the tracked projectiles.
		Assert.True(grunt.Health < grunt.MaxHealth);
		Assert.Empty(GameController.obstacleMovementController.ProjectileControllers);
		// With the deflect chance multiplied to 0, the second bolt, spawned while the grunt stood
		// at 3, reaches the hero for 5 damage and is then removed.
		Hero.playerValueArray.SetMultiplier(PlayerStat.DeflectProjectileChance, 0f, this);
		Place(grunt, 3f);
		ProjectileController second = ProjectileController.SpawnProjectile(bolt, grunt, true);
		Place(grunt, 10f);
		Run("wait 1.5");
		Assert.Equal(95f, Hero.Health, 3);
		Assert.DoesNotContain(second, GameController.obstacleMovementController.ProjectileControllers);
	}

	[Fact]
	public void ValueArraysKeepAddersAndMultipliersPerSource()
	{
		Boot();
		object first = new object();
		object second = new object();
		GameSettingsValueArray settings = new GameSettingsValueArray();
		int changes = 0;
		settings.TimeScaleChange += () => changes++;
		settings.SetMultiplier(GameSetting.TimeScale, 0.5f, first);
		settings.SetMultiplier(GameSetting.TimeScale, 0.5f, second);
		settings.SetMultiplier(GameSetting.TimeScale, 0.5f, first);
		settings.SetAdder(GameSetting.TimeScale, 3f, first);
		// A source that sets a multiplier again replaces its own, so first and second give 0.5 *
		// 0.5 = 0.25, and first's adder of 3 gives (1 + 3) * 0.25 = 1.
		Assert.Equal(1f, settings.TimeScale, 3);
		settings.SetAdder(GameSetting.ComboBonusMax, 2f, second);
		// ComboBonusMax reads 2 after one adder of 2, so its base is 0.
		Assert.Equal(2f, settings[(int)GameSetting.ComboBonusMax], 3);
		settings.UnsetSource(first);
		// Unsetting first drops both its multiplier and its adder, leaving 1 * 0.5 from second.
		Assert.Equal(0.5f, settings.TimeScale, 3);
		settings.Clear();
		Assert.Equal(1f, settings.TimeScale, 3);
		// Seven calls touch the array, and TimeScaleChange is counted 5 times.
		Assert.Equal(5, changes);
		PlayerValueArray hero = new PlayerValueArray();
		int scaled = 0;
		hero.ScaleChange += () => scaled++;
		Assert.Equal(100f, hero.MaxHealth, 3);
		User.Instance.CurrentHeroProgress.evolution = 1;
		hero.SetAdder(PlayerStat.MaxHealth, 20f, first);
		// With evolution 1 and an adder of 20, MaxHealth reads 132 instead of 120, so evolution
		// also scales the value.
		Assert.Equal(132f, hero.MaxHealth, 3);
		hero.SetMultiplier(PlayerStat.Scale, 2f, second);
		hero.UnsetSource(second);
		// Setting the scale multiplier and unsetting its source each raise ScaleChange once.
		Assert.Equal(2, scaled);
		EnemyValueArray enemy = new EnemyValueArray();
		enemy.enemyDefinition = MetaData.Instance.enemyDefinitions["grunt"];
		enemy.SetMultiplier(EnemyStat.MaxHealth, 1.5f, first);
		// The grunt's MaxHealth of 30 under a 1.5 multiplier puts its definition's health at 20.
		Assert.Equal(30f, enemy.MaxHealth, 3);
	}
}
