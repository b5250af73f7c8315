/*
 * Runs one play session. Awake and Start publish this instance through static fields, reset the
 * shared static game settings, set HUD elements for endless, autoplay or normal levels, and enter
 * GameInitializeState, which switches to the game-on state after a fixed delay. During play, kill,
 * toss and combo counters feed the level and segment goal checks. GoToNextSegment advances a
 * segment index that also sets wave numbering and the endless difficulty exponent. Time scale
 * comes from per-source multipliers in gameSettings, which OnTimeScaleChange copies into Unity's
 * Time. OnDestroy restores the static state and clears gameController, so InGame then reports
 * false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : StateControlledMonoBehavior <GameState, GameController>
{
	/// <summary>
	/// Assigned in Awake and set back to null in OnDestroy; InGame and the static
	/// EnvironmentEnabled setter test it for null.
	/// </summary>
	public static GameController gameController;

	/// <summary>
	/// Created in Awake; Register and Unregister dereference it, so it must exist before OnEnable
	/// subscribes to its events.
	/// </summary>
	public static ObstacleMovementController obstacleMovementController;

	/// <summary>
	/// Not assigned in this class, yet ComboCount's setter, ShowHud, ReadyToEnd and OnDestroy
	/// dereference it, so it must be set before they run.
	/// </summary>
	public static PlayerController playerController;

	/// <summary>
	/// When true, LevelGoalMet always returns false, so a non-endless level never completes through
	/// its goals.
	/// </summary>
	public bool testingMode;
    public bool forceUltra;

	public string attackParticleOverride;

	public int attackAnimationOverride;

	public LeaderboardStandingUIController leaderboardStandingUIController;

	public GameObject goal;

	public GameObject environmentGameObject;

	public GameObject gameStateHyperGameObject;

	public GameObject gameStateNonHyperGameObject;

	/// <summary>
	/// Each field holds the running fade coroutine for one HUD group. It is passed by ref to
	/// SetCanvasGroupsAlpha, so a new request for the same group stops the old fade first.
	/// </summary>
	private IEnumerator hudEnumerator;
	private IEnumerator rangeMeterEnumerator;
	private IEnumerator playerHealthEnumerator;
	private IEnumerator goalMeterEnumerator;
	private IEnumerator topRightHudEnumerator;
	private IEnumerator topLeftHudEnumerator;

	public AnimatorActivator critAnimatorActivator;

	public AnimatorActivator flawlessAnimatorActivator;

	public AnimatorActivator bossApproachingAnimatorActivator;

	public EndlessWaveController endlessWaveController;

    public ActivateAbilityDescriptionController activateAbilityDescriptionController;

	public LevelDescriptionController levelDescriptionController;

	public CameraEffectsController cameraEffectsController;

    public ComboCalloutController comboCalloutController;

    public SimpleEffectController heroImageSimpleEffectController;

	public DropTextController dropTextController;

    public AttackCountDownController attackCountDownController;

	public TextLocalizer autoPlayText;

	public TextLocalizer gameDifficultyText;

	public TextLocalizer timeScaleText;

	public TextLocalizer waveText;

	public TextLocalizer scoreText;

	public GameObject scoreGameObject;

	public GameObject starsGameObject;

	public GameObject waveGameObject;

	public GameObject speedRowGameObject;

	public GameObject dropFlyTo;

	/// <summary>
	/// Each list fades as one unit. The fade coroutine reads its starting alpha from the first
	/// element only.
	/// </summary>
	public List<CanvasGroup> hudCanvasGroups = new List<CanvasGroup>();

	public List<CanvasGroup> rangeMeterCanvasGroups = new List<CanvasGroup>();

	public List<CanvasGroup> playerHealthCanvasGroups = new List<CanvasGroup>();

	public List<CanvasGroup> goalMeterCanvasGroups = new List<CanvasGroup>();

	/// <summary>
	/// These groups are not faded; RefreshHudInput only toggles their interactable flag.
	/// </summary>
	public List<CanvasGroup> interactableCanvasGroups = new List<CanvasGroup>();

	public List<CanvasGroup> topRightCanvasGroups = new List<CanvasGroup>();

	public List<CanvasGroup> topLeftCanvasGroups = new List<CanvasGroup>();

	/// <summary>
	/// Fade length in seconds of Time.time. That clock is scaled, so a fade started while the time
	/// scale is 0 (paused) makes no progress.
	/// </summary>
	private float lerpHudDuration = 0.2f;

	public GameObject playerTrackingObjects;

	/// <summary>
	/// StartReport is called in Start. Kills, experience and level-up items are then added to the
	/// report during play.
	/// </summary>
	public BattleReportBuilder battleReportBuilder = new BattleReportBuilder();

	/// <summary>
	/// ReadyToEnd waits until this set is empty.
	/// </summary>
	public HashSet<DropController> dropsActive = new HashSet<DropController>();

	/// <summary>
	/// The three states are created in Start. GameInitializeState hands control to gameOn.
	/// </summary>
	public GameOnState gameOn;

	public GameOverState gameOver;

	public GameInitializeState gameInitialize;
	
	/// <summary>
	/// Level counters last for the whole session. Segment counters are reset to zero in
	/// GoToNextSegment.
	/// </summary>
	private int levelKillGoalEnemiesKilled;
	private int segmentKillGoalEnemiesKilled;

	public float levelTossDistance;
	private float segmentTossDistance;

	/// <summary>
	/// On endless levels this index grows without limit. CurrentSegmentId wraps it with a modulo,
	/// and it also serves as SubwaveIndex and as the endless difficulty exponent.
	/// </summary>
	private int currentSegmentIndex;
	/// <summary>
	/// Lazy cache for CurrentSegment. GoToNextSegment sets it to null so the next read loads the
	/// new segment.
	/// </summary>
	private SegmentDefinition _currentSegment;

	/// <summary>
	/// Starts with an empty handler, so CurrentSegment can raise the event with no null check even
	/// when nothing has subscribed.
	/// </summary>
	public event SegmentChangedDelegate SegmentDefinitionChanged = delegate(SegmentDefinition segmentDefinition)
	{
	};

	private int _comboCount;

	/// <summary>
	/// Highest combo reached this session. ComboCount's setter raises it, and Start resets it to
	/// zero.
	/// </summary>
	public int maxComboCount;

	public event ParameterInt ComboCountSet = delegate(int comboCount)
	{
	};

	/// <summary>
	/// Non-null only while the pause dialog is open. It is also the source key for the pause's
	/// time-scale multiplier.
	/// </summary>
	private PauseGameDialogController pauseGameDialogController;

	public Button pauseButton;

	public delegate void SegmentChangedDelegate(SegmentDefinition segmentDefinition);

	public delegate void ParameterInt(int number);

	private int _score;
	
	/// <summary>
	/// Awake runs before OnEnable, so obstacleMovementController exists when Register subscribes to
	/// it. Setting Score here also writes scoreText, so that reference must already be assigned.
	/// </summary>
	void Awake()
	{
		GameController.gameController = this;
		this.Score = 0;
		this.pauseButton.onClick.AddListener(this.PauseButtonPressed);
		// gameSettings is static and outlives a scene, so it is cleared before the time-scale
		// listener is attached and before any source sets a multiplier.
		GameController.gameSettings.Clear();
		GameController.gameSettings.TimeScaleChange += this.OnTimeScaleChange;
		this.cameraEffectsController.Offset = new Vector3(0f, CameraConstants.offsetY, 0f);
		this.cameraEffectsController.DefaultWidth = CameraConstants.baseWidth;
		GameController.obstacleMovementController = base.gameObject.AddComponent<ObstacleMovementController>();
		MonoBehaviorSingleton<GameObjectPool>.Instance.Retrieve(User.Instance.CurrentHeroDefinition.prefabName, User.Instance.CurrentHeroDefinition.name, User.Instance.CurrentHeroDefinition.PlayerGameObjectPoolName);
		
		// The pause button appears only after the pause-unlock level is completed, or when this
		// level has been completed before.
		bool displayPauseButton = User.Instance.LevelProgress(PlayerConstants.pauseUnlockLevel).Completed || Session.LevelDefinition.LevelProgress.Completed;
		this.pauseButton.gameObject.SetActive(displayPauseButton);
		
		this.autoPlayText.gameObject.SetActive(Session.autoPlayEnabled);
		this.gameStateHyperGameObject.SetActive(Session.autoPlayEnabled);
		this.gameStateNonHyperGameObject.SetActive(!Session.autoPlayEnabled);
		// Endless levels show score and wave. Other levels show difficulty, stars and the speed
		// row instead.
		this.gameDifficultyText.gameObject.SetActive(!Session.LevelDefinition.Endless);
		this.scoreGameObject.SetActive(Session.LevelDefinition.Endless);
		this.starsGameObject.SetActive(!Session.LevelDefinition.Endless);
		this.waveGameObject.SetActive(Session.LevelDefinition.Endless);
		this.speedRowGameObject.SetActive(!Session.LevelDefinition.Endless);
		RegionalMapController.UnlockListener.ClearLevelUnlocksForRegion(Session.RegionDefinition);
	}

	void Start()
	{
		this.RefreshAll(false);
		LeaderboardStandingUIController.ReloadForSession(this.leaderboardStandingUIController);
		// Assigning the property to itself runs its setter, which applies the static flag carried
		// over from earlier sessions to this scene's environment object.
		GameController.EnvironmentEnabled = GameController.EnvironmentEnabled;
		this.battleReportBuilder.StartReport();
		this.maxComboCount = 0;
		this.gameOn = new GameOnState(this);
		this.gameOver = new GameOverState(this);
		this.gameInitialize = new GameInitializeState(this);
		// Quest progresses start listening to game events here, and OnDestroy detaches them again.
		foreach (QuestProgress questProgress in User.Instance.questProgresses.Values)
		{
			questProgress.RegisterGameEvents();
		}
		// State must be set before UpdateTimeScaleMultiplier, which reads State.GameOver and would
		// dereference a null state.
		this.State = this.gameInitialize;
		this.UpdateTimeScaleMultiplier();
		// Raised for the length of the game and lowered again in OnDestroy.
		MonoBehaviorSingleton<RequestQueue>.Instance.blockConnectionError = true;
	}

	public static bool InGame
	{
		get
		{
			return GameController.gameController != null;
		}
	}

	/// <summary>
	/// Writes time-scale multipliers under two sources. This controller supplies the current
	/// segment's speedModifier. User.Instance supplies one value, chosen in this order: the
	/// autoplay scale, then the endless scale, then the user's own multiplier. Once the game is
	/// over, both sources are removed, and the pause dialog's source is left alone.
	/// </summary>
	public void UpdateTimeScaleMultiplier()
	{
		if (this.State.GameOver)
		{
			GameController.gameSettings.UnsetSource(this);
			GameController.gameSettings.UnsetSource(User.Instance);
			return;
		}
		// Reading CurrentSegment may load the segment and raise SegmentDefinitionChanged as a side
		// effect.
		GameController.gameSettings.SetMultiplier(GameSetting.TimeScale, this.CurrentSegment.speedModifier, this);
		if (Session.autoPlayEnabled)
		{
			GameController.gameSettings.SetMultiplier(GameSetting.TimeScale, GameConstants.autoPlayTimeScale, User.Instance);
			return;
		}
		if (Session.LevelDefinition.Endless)
		{
			GameController.gameSettings.SetMultiplier(GameSetting.TimeScale, GameConstants.endlessTimeScale, User.Instance);
			return;
		}
		GameController.gameSettings.SetMultiplier(GameSetting.TimeScale, User.Instance.TimeScaleMultiplier, User.Instance);
	}

	void OnEnable()
	{
		this.Register();
	}

	void OnDisable()
	{
		this.Unregister();
	}

	/// <summary>
	/// Unregister must run before obstacleMovementController is set to null below, because it
	/// dereferences it.
	/// </summary>
	void OnDestroy()
	{
		this.Unregister();
		base.StopAllCoroutines();
		// Puts Unity's clock back to normal, because OnTimeScaleChange changed it and a pause may
		// have left it at 0.
		Time.timeScale = 1f;
		Time.fixedDeltaTime = UnityConstants.fixedDeltaTime;
		foreach (QuestProgress questProgress in User.Instance.questProgresses.Values)
		{
			questProgress.UnregisterGameEvents();
		}
		// Removes the speed and stagger adders that ComboCount's setter put on the player under
		// this source.
		GameController.playerController.playerValueArray.UnsetSource(this);
		GameController.playerController = null;
		GameController.obstacleMovementController = null;
		GameController.gameSettings.Clear();
		GameController.gameController = null;
		MonoBehaviorSingleton<RequestQueue>.Instance.blockConnectionError = false;
	}

	/// <summary>
	/// Unregisters first so that repeated OnEnable calls never leave duplicate subscriptions.
	/// </summary>
	private void Register()
	{
		this.Unregister();
		Singleton<GameDispatch>.Instance.LevelChanged += this.OnLevelChanged;
		Singleton<GameDispatch>.Instance.ObstacleSpawned += this.OnObstacleSpawned;
		Singleton<GameDispatch>.Instance.AbilityActivated += this.OnAbilityActivated;
		GameController.obstacleMovementController.AddedEnemyController += this.OnAddedEnemyController;
		GameController.obstacleMovementController.RemovedEnemyController += this.OnRemovedEnemyController;
	}

	private void Unregister()
	{
		Singleton<GameDispatch>.Instance.LevelChanged -= this.OnLevelChanged;
		Singleton<GameDispatch>.Instance.ObstacleSpawned -= this.OnObstacleSpawned;
		Singleton<GameDispatch>.Instance.AbilityActivated -= this.OnAbilityActivated;
		GameController.obstacleMovementController.AddedEnemyController -= this.OnAddedEnemyController;
		GameController.obstacleMovementController.RemovedEnemyController -= this.OnRemovedEnemyController;
	}

    /// <summary>
    /// A null hero is ignored. Otherwise the time-slow and zoom effects are registered and the
    /// hero's active-ability description is shown.
    /// </summary>
    private void OnAbilityActivated(HeroProgress heroProgress)
    {
        if (heroProgress == null)
        {
            return;
        }

        this.cameraEffectsController.RegisterTimeScaleMultiplier(GameConstants.abilityTimeEffectData);
        this.cameraEffectsController.RegisterWidth(GameConstants.abilityZoomEffectData);
        this.activateAbilityDescriptionController.Activate(heroProgress.HeroDefinition.ModuleActiveAbilityDescriptionDefinition);
    }

	/// <summary>
	/// Only enemies are handled, and only bosses trigger the approach warning.
	/// </summary>
	private void OnObstacleSpawned(ActorController actorController)
	{
		if (!(actorController is EnemyController))
		{
			return;
		}

		EnemyController enemyController = actorController as EnemyController;
		if (enemyController.Boss)
		{
			this.bossApproachingAnimatorActivator.Activate();
		}

	}

	/// <summary>
	/// One kill can count toward the level goal, the segment goal, both, or neither. A null name
	/// list counts every enemy.
	/// </summary>
	public void IncrementEnemyKilled(EnemyController enemy)
	{
		this.Score += enemy.Score;
		this.battleReportBuilder.report.enemiesKilled++;

		if (this.LevelKillGoalEnemy(enemy))
		{
			this.levelKillGoalEnemiesKilled++;
		}

		if (this.SegmentKillGoalEnemy(enemy))
		{
			this.segmentKillGoalEnemiesKilled++;
		}
		
	}

	public void IncreaseTossDistance(float tossDistance)
	{
		this.levelTossDistance += tossDistance;
		this.segmentTossDistance += tossDistance;
	}

	/// <summary>
	/// Scales the award by the session multiplier before rounding. For example, 10 × 1.25 = 12.5,
	/// and Mathf.Round rounds halves to even, giving 12. The hero and the report get the same
	/// rounded amount.
	/// </summary>
	public void IncreaseExperience(int experienceAwarded)
	{
		experienceAwarded = (int)Mathf.Round(experienceAwarded*Session.ExperienceMultiplier);
		User.Instance.CurrentHeroProgress.GainExperience(experienceAwarded);
		this.battleReportBuilder.report.experience += experienceAwarded;
	}

	public void ReduceAbilityCooldown()
	{
		GameController.playerController.ReduceAbilityCooldown();
	}

	/// <summary>
	/// Only raises a flag on the player for leveling up, and adds the level-up item to the report.
	/// </summary>
	private void OnLevelChanged(HeroProgress heroProgress)
	{
		GameController.playerController.needsLevelingUp = true;
		this.battleReportBuilder.AddNeutralItemDefinition(CurrencyConstants.Instance.LevelUpItemDefinition, CurrencyConstants.Instance.levelUpItemAmount);
	}

	/// <summary>
	/// A null name list lets every enemy count. An empty list lets none count.
	/// </summary>
	public bool LevelKillGoalEnemy(EnemyController enemy)
	{
		return Session.LevelDefinition.killGoalEnemyNames == null || Session.LevelDefinition.killGoalEnemyNames.Contains(enemy.enemyDefinition.name);
	}

	public bool SegmentKillGoalEnemy(EnemyController enemy)
	{
		return this.CurrentSegment.killGoalEnemyNames == null || this.CurrentSegment.killGoalEnemyNames.Contains(enemy.enemyDefinition.name);
	}

	/// <summary>
	/// Does nothing on the last segment. On endless levels OnLastSegment is never true, so the
	/// index keeps growing.
	/// </summary>
	public void GoToNextSegment()
	{
		if (this.OnLastSegment)
		{
			return;
		}

		// Resets the spawner's indices for the segment that is starting.
		obstacleMovementController.enemySpawningController.ResetIndices();

		this.segmentKillGoalEnemiesKilled = 0;
		this.segmentTossDistance = 0;
		this.currentSegmentIndex++;
		// Clearing the cache makes the UpdateTimeScaleMultiplier call below load the new segment.
		// That applies its speedModifier and raises SegmentDefinitionChanged.
		this._currentSegment = null;
		this.UpdateTimeScaleMultiplier();
	}

	/// <summary>
	/// True only when every goal the level defines is met. Endless levels, testing mode and an
	/// unmet blocking segment always give false. The distance goal compares the player's x position
	/// with distanceGoal. The combo goal uses the current combo, not the maximum, so a reset can
	/// undo it.
	/// </summary>
	public bool LevelGoalMet
	{
		get
		{
			if (Session.LevelDefinition.Endless)
			{
				return false;
			}
			if (this.testingMode)
			{
				return false;
			}
			if (this.ProgressionBlocked)
			{
				return false;
			}
			if (Session.LevelDefinition.HasDistanceGoal)
			{
				if (GameController.playerController.CachedPosition.x < Session.LevelDefinition.distanceGoal)
				{
					return false;
				}
			}
			if (Session.LevelDefinition.HasKillGoal && this.levelKillGoalEnemiesKilled < Session.LevelDefinition.killGoal)
			{
				return false;
			}
			if (Session.LevelDefinition.HasComboGoal && this.ComboCount < Session.LevelDefinition.comboGoal)
			{
				return false;
			}
			if (Session.LevelDefinition.HasTossGoal && this.levelTossDistance < Session.LevelDefinition.tossGoal)
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// A segment that defines no goals counts as met at once. The distance goal uses the same
	/// absolute player x as the level check.
	/// </summary>
	public bool SegmentGoalMet
	{
		get
		{
			if (this.CurrentSegment.HasDistanceGoal)
			{
				if (GameController.playerController.CachedPosition.x < this.CurrentSegment.distanceGoal)
				{
					return false;
				}
			}
			if (this.CurrentSegment.HasKillGoal && this.segmentKillGoalEnemiesKilled < this.CurrentSegment.killGoal)
			{
				return false;
			}
			if (this.CurrentSegment.HasComboGoal && this.ComboCount < this.CurrentSegment.comboGoal)
			{
				return false;
			}
			if (this.CurrentSegment.HasTossGoal && this.segmentTossDistance < this.CurrentSegment.tossGoal)
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Each stat multiplier starts at 1 and is multiplied by the difficulty definition's value. On
	/// endless levels it is then multiplied by the endless definition's value raised to the segment
	/// index. For example, a difficulty health multiplier of 2 and an endless value of 1.1 at index
	/// 3 give 2 × 1.331 ≈ 2.66. At index 0 the endless step is skipped.
	/// </summary>
	private void OnAddedEnemyController(EnemyController enemyController)
	{
		float maxHealthMultiplier = 1f;
		float moveSpeedMultiplier = 1f;
		float strengthMultiplier = 1f;
		float windDownMultiplier = 1f;
		float windUpMultiplier = 1f;
		if (Session.GameDifficultyDefinition != null)
		{
			maxHealthMultiplier *= Session.GameDifficultyDefinition.maxHealthMultiplier;
			moveSpeedMultiplier *= Session.GameDifficultyDefinition.moveSpeedMultiplier;
			strengthMultiplier *= Session.GameDifficultyDefinition.strengthMultiplier;
			windDownMultiplier *= Session.GameDifficultyDefinition.windDownMultiplier;
			windUpMultiplier *= Session.GameDifficultyDefinition.windUpMultiplier;
		}
		if (Session.LevelDefinition.EndlessDifficultyDefinition != null && this.EndlessDifficultyMultiplier > 0)
		{
			EndlessDifficultyDefinition endlessDifficultyDefinition = Session.LevelDefinition.EndlessDifficultyDefinition;
			maxHealthMultiplier *= Mathf.Pow(endlessDifficultyDefinition.maxHealthMultiplier, this.EndlessDifficultyMultiplier);
			moveSpeedMultiplier *= Mathf.Pow(endlessDifficultyDefinition.moveSpeedMultiplier, this.EndlessDifficultyMultiplier);
			strengthMultiplier *= Mathf.Pow(endlessDifficultyDefinition.strengthMultiplier, this.EndlessDifficultyMultiplier);
			windDownMultiplier *= Mathf.Pow(endlessDifficultyDefinition.windDownMultiplier, this.EndlessDifficultyMultiplier);
			windUpMultiplier *= Mathf.Pow(endlessDifficultyDefinition.windUpMultiplier, this.EndlessDifficultyMultiplier);
		}
		// Set under this source, so OnRemovedEnemyController can remove all five multipliers at
		// once.
		enemyController.enemyValueArray.SetMultiplier(EnemyStat.MaxHealth, maxHealthMultiplier, this);
		enemyController.enemyValueArray.SetMultiplier(EnemyStat.Speed, moveSpeedMultiplier, this);
		enemyController.enemyValueArray.SetMultiplier(EnemyStat.Strength, strengthMultiplier, this);
		enemyController.enemyValueArray.SetMultiplier(EnemyStat.WindDownDuration, windDownMultiplier, this);
		enemyController.enemyValueArray.SetMultiplier(EnemyStat.WindUpDuration, windUpMultiplier, this);
	}

	private void OnRemovedEnemyController(EnemyController enemyController)
	{
		enemyController.enemyValueArray.UnsetSource(this);
	}

	/// <summary>
	/// Floors the subwave index divided by subwaves per wave. With five subwaves per wave, subwave
	/// 7 falls in wave 1.
	/// </summary>
	public int WaveIndex
	{
		get
		{
			return Mathf.FloorToInt((float)this.SubwaveIndex / (float)GameConstants.subwavesPerWave);
		}
	}

	public int SubwaveIndex
	{
		get
		{
			return this.currentSegmentIndex;
		}
	}

	public int WaveBonus
	{
		get
		{
			// Indexes waveBonuses one behind WaveIndex, so the first wave passes -1 to
			// ClampedElementAtIndex.
			return CollectionUtility.ClampedElementAtIndex<int>(GameConstants.waveBonuses, this.WaveIndex - 1);
		}
	}

	public int EnemiesKilled
	{
		get
		{
			return this.battleReportBuilder.report.enemiesKilled;
		}
	}

	public int KillGoalEnemiesKilled
	{
		get
		{
			return this.levelKillGoalEnemiesKilled;
		}
	}

	public string CurrentSegmentId
	{
		get
		{
			// The modulo lets endless levels cycle through their segments. The list must not be
			// empty, or the modulo throws a divide-by-zero exception.
			return Session.LevelDefinition.segments[this.currentSegmentIndex % Session.LevelDefinition.segments.Count];
		}
	}

	public bool OnLastSegment
	{
		get
		{
			if (Session.LevelDefinition.Endless)
			{
				return false;
			}
			// With three segments, index 2 is the last.
			return this.currentSegmentIndex >= Session.LevelDefinition.segments.Count - 1;
		}
	}

	public bool GameOver
	{
		get
		{
			return this.State != null && this.State.GameOver;
		}
	}

	public bool GameOn
	{
		get
		{
			return this.State != null && this.State.GameOn;
		}
	}

	public bool ShowHud
	{
		get
		{
			// The HUD is hidden while the player is dead or engaged, once the game is ready to
			// end, or when the state disallows it.
			return GameController.playerController.Alive && !GameController.obstacleMovementController.Engaged && !this.ReadyToEnd && this.State != null && this.State.ShowHud;
		}
	}

	public bool ProgressionBlocked
	{
		get
		{
			return !this.SegmentGoalMet && this.CurrentSegment.blocksProgression;
		}
	}

	public bool PlayerCanAttemptAttack
	{
		get
		{
			return !this.LevelGoalMet && !this.endlessWaveController.Blocking;
		}
	}
	
    public int EndlessDifficultyMultiplier
    {
        get
        {
            return currentSegmentIndex;
        }
    }

    /// <summary>
    /// Passes null as the fallback for an unknown id. A null result is not cached, so the next read
    /// looks it up again and raises the event again.
    /// </summary>
    public SegmentDefinition CurrentSegment
    {
        get
        {
            if (this._currentSegment == null)
            {
                this._currentSegment = CollectionUtility.ValueForKey<string, SegmentDefinition>(MetaData.Instance.segmentDefinitions, this.CurrentSegmentId, null);
                this.SegmentDefinitionChanged(this._currentSegment);
            }

            return this._currentSegment;
        }
    }

	/// <summary>
	/// Ignored after game over. With probability ComboBonusFraction, the increase also gets a
	/// bonus: a float from Range(min, max + 1) cast to int. With min 1 and max 3, this mostly gives
	/// 1, 2 or 3.
	/// </summary>
	public void IncrementComboCount()
	{
		if (this.GameOver)
		{
			return;
		}
		int comboIncrease = 1;
		if (UnityEngine.Random.value < GameController.gameSettings[GameSetting.ComboBonusFraction])
		{
			comboIncrease += (int)UnityEngine.Random.Range(GameController.gameSettings[GameSetting.ComboBonusMin], GameController.gameSettings[GameSetting.ComboBonusMax] + 1f);
		}
		this.ComboCount += comboIncrease;
	}

	/// <summary>
	/// Keeps a fraction of the combo. A retention of 0.5 with combo 7 gives 3.5, which rounds to 4.
	/// A retention of 0 clears the combo.
	/// </summary>
	public void ResetComboCount()
	{
		this.ComboCount = (int)Mathf.Round(GameController.gameSettings[GameSetting.ComboRetentionMultiplier] * this.ComboCount);
	}

	/// <summary>
	/// fixedDeltaTime is scaled along with timeScale, so physics keeps the same steps per real
	/// second. At scale 0.5, each step is half the base interval.
	/// </summary>
	private void OnTimeScaleChange()
	{
		Time.timeScale = GameController.gameSettings.TimeScale;
		Time.fixedDeltaTime = GameController.gameSettings.TimeScale * UnityConstants.fixedDeltaTime;
	}
	
	/// <summary>
	/// Public entry point for the pause dialog to call when it closes.
	/// </summary>
	public void PauseDialogDismiss()
	{
		this.UnsetPauseGameDialog();
	}

	/// <summary>
	/// The button is disabled so that a second press can't replace pauseGameDialogController. The
	/// time scale is zeroed under the dialog's own source, so UnsetPauseGameDialog removes exactly
	/// that multiplier.
	/// </summary>
	private void PauseButtonPressed()
	{
		MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.gamePause);
		this.pauseButton.interactable = false;
		this.pauseGameDialogController = DialogController.Get<PauseGameDialogController>(null);
		this.pauseGameDialogController.Show();
		GameController.gameSettings.SetMultiplier(GameSetting.TimeScale, 0f, this.pauseGameDialogController);
		GameController.playerController.playerInput.enabled = false;
	}

	private void UnsetPauseGameDialog()
	{
		this.pauseButton.interactable = true;
		GameController.gameSettings.UnsetSource(this.pauseGameDialogController);
		this.pauseGameDialogController = null;
		GameController.playerController.playerInput.enabled = true;
	}

	/// <summary>
	/// Direction 0 hits actors in every direction. Projectiles are removed rather than damaged,
	/// balls and dead actors are skipped, and bosses get damageToBoss. The dontEngage flag is
	/// written onto the caller's Damage objects.
	/// </summary>
	public void DamageEnemies(Damage damage, Damage damageToBoss, int direction = 0)
	{
		damage.dontEngage = true;
		damageToBoss.dontEngage = true;
		// The obstacles are copied to an array first, so the loop doesn't depend on the live
		// collection while projectiles are removed and damage is dealt.
		ActorController[] obstacles = GameController.obstacleMovementController.Obstacles.ToArray<ActorController>();
		foreach (ActorController actorController in obstacles)
		{
			if (direction != 0 && actorController.Direction != direction)
			{
				continue;
			}
			if (actorController is ProjectileController)
			{
				((ProjectileController)actorController).Remove();
			}
			else
			{
				if (actorController is BallController)
				{
					continue;
				}
				if (actorController.Alive)
				{
					if ((actorController is EnemyController) && ((EnemyController)actorController).Boss)
					{
						GameController.playerController.DealDamage(damageToBoss, actorController);
					}
					else
					{
						GameController.playerController.DealDamage(damage, actorController);
					}
				}
			}
		}
	}

	/// <summary>
	/// Speed and stagger bonuses follow c/(c+h) × max, where c is the combo and h is the combo for
	/// half the bonus. With h = 10: c = 0 gives 0, c = 10 gives half of max, and larger combos
	/// approach max. Callouts fire only when the exact count has an entry, so increments above 1
	/// can skip one.
	/// </summary>
	public int ComboCount
	{
		get
		{
			return this._comboCount;
		}
		set
		{
			this._comboCount = value;
			if (this._comboCount > this.maxComboCount)
			{
				this.maxComboCount = this._comboCount;
			}
			int comboCountForHalfMaxSpeed = User.Instance.CurrentHeroDefinition.comboCountForHalfMaxSpeed;
			float comboMaxExtraSpeed = User.Instance.CurrentHeroDefinition.comboMaxExtraSpeed;
			float speedAdder = (1f - (float)comboCountForHalfMaxSpeed / ((float)this._comboCount + (float)comboCountForHalfMaxSpeed)) * comboMaxExtraSpeed;
			GameController.playerController.playerValueArray.SetAdder(PlayerStat.Speed, speedAdder, this);
			int comboCountForHalfMaxStagger = User.Instance.CurrentHeroDefinition.comboCountForHalfMaxStagger;
			float comboMaxExtraStagger = User.Instance.CurrentHeroDefinition.comboMaxExtraStagger;
			float staggerAdder = (1f - (float)comboCountForHalfMaxStagger / ((float)this._comboCount + (float)comboCountForHalfMaxStagger)) * comboMaxExtraStagger;
			GameController.playerController.playerValueArray.SetAdder(PlayerStat.StaggerForce, staggerAdder, this);
			if (MetaData.Instance.comboCalloutDefinitions.ContainsKey(this.ComboCount))
			{
				this.comboCalloutController.TriggerWithComboCalloutDefinition(MetaData.Instance.comboCalloutDefinitions[this.ComboCount]);
			}
			this.ComboCountSet(this._comboCount);
			Singleton<GameDispatch>.Instance.OnPlayerComboChanged(this._comboCount);
		}
	}

	/// <summary>
	/// True only after game over, with no drops left, and with either no enemies remaining or the
	/// player dead.
	/// </summary>
	public bool ReadyToEnd
	{
		get
		{
			if (GameController.obstacleMovementController.EnemyControllers.Count > 0 && GameController.playerController.Alive)
			{
				return false;
			}
			if (this.dropsActive != null && this.dropsActive.Count > 0)
			{
				return false;
			}
			if (!this.GameOver)
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Range meter and player health are refreshed here too, because both depend on ShowHud.
	/// </summary>
	public void RefreshHud(bool animate = true)
	{
		this.SetCanvasGroupsVisible(this.hudCanvasGroups, this.ShowHud, animate, ref this.hudEnumerator);
		this.RefreshRangeMeter(animate);
		this.RefreshPlayerHealth(animate);
	}

	public void RefreshHudInput()
	{
		foreach (CanvasGroup canvasGroup in this.interactableCanvasGroups)
		{
			canvasGroup.interactable = (this.GameOn && GameController.playerController.Alive && !TutorialController.BlockHudInput);
		}
	}

	public void RefreshTopRightHud(bool animate = true)
	{
		bool visible = !TutorialController.ShouldHideTopRightHud;
		this.SetCanvasGroupsVisible(this.topRightCanvasGroups, visible, animate, ref this.topRightHudEnumerator);
	}

	public void RefreshTopLeftHud(bool animate = true)
	{
		bool visible = !TutorialController.ShouldHideTopLeftHud;
		this.SetCanvasGroupsVisible(this.topLeftCanvasGroups, visible, animate, ref this.topLeftHudEnumerator);
	}

	public void RefreshGoalMeter(bool animate = true)
	{
		bool visible = !this.endlessWaveController.Blocking && !TutorialController.ShouldHideGoalMeter && !this.attackCountDownController.active;
		this.SetCanvasGroupsVisible(this.goalMeterCanvasGroups, visible, animate, ref this.goalMeterEnumerator);
	}

	public void RefreshPlayerHealth(bool animate = true)
	{
		// Health stays visible while the player is engaged, even though ShowHud is false then.
		bool visible = !TutorialController.ShouldHidePlayerHealth && (this.ShowHud || GameController.obstacleMovementController.Engaged);
		this.SetCanvasGroupsVisible(this.playerHealthCanvasGroups, visible, animate, ref this.playerHealthEnumerator);
	}

	public void RefreshRangeMeter(bool animate = true)
	{
		bool visible = !TutorialController.ShouldHideRangeMeter && !Session.autoPlayEnabled && this.ShowHud && GameController.playerController.CanAttemptAttack;
		this.SetCanvasGroupsVisible(this.rangeMeterCanvasGroups, visible, animate, ref this.rangeMeterEnumerator);
	}

	public void RefreshComboMeter(bool animate = true)
	{
		// Searches the scene on every call. The animate argument is not used.
		FindObjectOfType<ComboMeterController>().Refresh();
	}

	public void RefreshAll(bool animate = true)
	{
		this.RefreshHud(animate);
		this.RefreshRangeMeter(animate);
		this.RefreshComboMeter(animate);
		this.RefreshPlayerHealth(animate);
		this.RefreshGoalMeter(animate);
		this.RefreshTopRightHud(animate);
		this.RefreshTopLeftHud(animate);
	}

	public void SetCanvasGroupsVisible(List<CanvasGroup> canvasGroups, bool visible, bool lerp, ref IEnumerator enumerator)
	{
		float alpha = 0f;
		if (visible)
		{
			alpha = 1f;
		}
		this.SetCanvasGroupsAlpha(canvasGroups, alpha, lerp, ref enumerator);
	}

	/// <summary>
	/// Stops the group's previous fade even for an instant change, so an old fade can't later
	/// overwrite the new alpha.
	/// </summary>
	public void SetCanvasGroupsAlpha(List<CanvasGroup> canvasGroups, float alpha, bool lerp, ref IEnumerator enumerator)
	{
		base.StopCoroutine(enumerator);
		if (lerp)
		{
			enumerator = this.SetCanvasGroupsAlphaEnumerator(canvasGroups, alpha);
			base.StartCoroutine(enumerator);
			
		}
		else
		{
			this.SetCanvasGroupsAlpha(canvasGroups, alpha);
		}
	}

	private void SetCanvasGroupsAlpha(List<CanvasGroup> canvasGroups, float alpha)
	{
		foreach (CanvasGroup canvasGroup in canvasGroups)
		{
			canvasGroup.alpha = alpha;
		}
	}

	/// <summary>
	/// Fades from the first group's current alpha. Mathf.Lerp clamps progress, so the last frame
	/// sets exactly the target; from 0 to 1, the alpha is 0.5 after 0.1 seconds. The list must not
	/// be empty, because element 0 is read.
	/// </summary>
	private IEnumerator SetCanvasGroupsAlphaEnumerator(List<CanvasGroup> canvasGroups, float targetAlpha)
	{
		float initialAlpha = canvasGroups[0].alpha;
		float startTime = Time.time;
		float progress = 0f;
		while (progress < 1f)
		{
			progress = (Time.time - startTime) / this.lerpHudDuration;
			this.SetCanvasGroupsAlpha(canvasGroups, Mathf.Lerp(initialAlpha, targetAlpha, progress));
			yield return null;
		}

		yield break;
	}

	public int Score
	{
		get
		{
			return this._score;
		}
		set
		{
			this._score = value;
			this.scoreText.text = this._score.ToString();
		}
	}

	/// <summary>
	/// Endless levels always count as winning. Other levels need a live player and LevelGoalMet.
	/// </summary>
	public bool Winning
	{
		get
		{
			return (GameController.playerController.Alive && GameController.gameController.LevelGoalMet) || Session.LevelDefinition.Endless;
		}
	}

	/// <summary>
	/// Static, so the choice survives scene reloads and Start reapplies it in each new session.
	/// </summary>
	private static bool _environmentEnabled = true;

	public static bool EnvironmentEnabled
	{
		get
		{
			return GameController._environmentEnabled;
		}
		set
		{
			GameController._environmentEnabled = value;
			// The null checks let the flag change outside a game; it is applied once a controller
			// exists.
			if (GameController.gameController != null && GameController.gameController.environmentGameObject != null)
			{
				GameController.gameController.environmentGameObject.SetActive(GameController._environmentEnabled);
			}
		}
	}

	public static void ToggleEnvironmentEnabled()
	{
		GameController.EnvironmentEnabled = !GameController.EnvironmentEnabled;
	}

	/// <summary>
	/// Both points share depth z, so the difference is the viewport width of one world unit at that
	/// depth under Camera.main. WorldToViewPortUnitY does the same vertically.
	/// </summary>
	public static float WorldToViewPortUnitX(float z)
	{
		return Camera.main.WorldToViewportPoint(new Vector3(1f, 0f, z)).x - Camera.main.WorldToViewportPoint(new Vector3(0f, 0f, z)).x;
	}

	public static float WorldToViewPortUnitY(float z)
	{
		return Camera.main.WorldToViewportPoint(new Vector3(0f, 1f, z)).y - Camera.main.WorldToViewportPoint(new Vector3(0f, 0f, z)).y;
	}
	
	/// <summary>
	/// Static initializers run in order of declaration, so the zoom EffectData fields copy these
	/// widths once. Changing the widths later does not change those effects.
	/// </summary>
	public static float mediumZoomWidth = 12f;

	public static float extremeZoomWidth = 10f;

	/// <summary>
	/// Shared across sessions. Awake and OnDestroy clear it.
	/// </summary>
	public static GameSettingsValueArray gameSettings = new GameSettingsValueArray();

	public static EffectData hitZoomData = new EffectData(GameController.mediumZoomWidth, 1.6f, 0.2f, 0.2f, 0.05f);

	public static EffectData hitTimeScaleData = new EffectData(0.05f, 1.6f, 0.2f, 0.2f, 0.05f);

	public static EffectData criticalZoomData = new EffectData(GameController.extremeZoomWidth, 0.5f, 0.1f, 0.2f, -1f);

	public static EffectData criticalTimeScaleData = new EffectData(0.1f, 0.5f, 0.1f, 0.2f, -1f);
}

/// <summary>
/// Pre-game phase: it places the goal, shows the level banner and texts, then switches to gameOn
/// once the delay has passed.
/// </summary>
public class GameInitializeState : GameState
{
	private LevelDescriptionController levelDescriptionDialogController;

	private float gameOnTime;

	public GameInitializeState(GameController controller) : base(controller)
	{
		this.stateName = "Game Initialize";
	}

	public override void Enter()
	{
		// The deadline is measured in fixedTime. That clock follows the time scale, so a pause
		// delays the start.
		this.gameOnTime = Time.fixedTime + GameConstants.preGameDelay;
		this.CreateGoal();
		this.controller.cameraEffectsController.Target = GameController.playerController.gameObject;
		this.controller.cameraEffectsController.fixedY = true;
		MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.gameEntryBanner);
		this.controller.levelDescriptionController.ActivateWithLevelDefinition(Session.LevelDefinition);
		// A multiplier of 1.5 is shown as "150%".
		this.controller.timeScaleText.text = string.Format("{0}%", Mathf.RoundToInt(100f * User.Instance.TimeScaleMultiplier));
		// Distress levels show a fixed label and return before GameDifficultyDefinition is read.
		if (Session.DistressLevel)
		{
			this.controller.gameDifficultyText.text = "Encounter";
			return;
		}
		this.controller.gameDifficultyText.text = Session.GameDifficultyDefinition.displayName;
	}

	public override void FixedUpdate()
	{
		// Strictly later than the deadline. Setting State again on later fixed steps is possible
		// only until the state change takes effect.
		if (Time.fixedTime > this.gameOnTime)
		{
			this.controller.State = this.controller.gameOn;
		}
	}

	/// <summary>
	/// Only levels with a distance goal get a marker. It is placed at x = distanceGoal, the same
	/// value LevelGoalMet compares with the player's x position.
	/// </summary>
	private void CreateGoal()
	{
		if (!Session.LevelDefinition.HasDistanceGoal)
		{
			return;
		}
		Vector3 position = Vector3.zero;
		position.x = Session.LevelDefinition.distanceGoal;
		this.controller.goal = (UnityEngine.Object.Instantiate(Resources.Load("goal")) as GameObject);
		this.controller.goal.transform.position = position;
	}
}
