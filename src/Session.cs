using UnityEngine;

/// <summary>
/// State of the signed-in session: the loaded meta data, the player, and the level, region and
/// difficulty being played. The unlock flags are rules on the player's level progress.
/// </summary>
public static class Session
{
	public static MetaData metaData;

	/// <summary>
	/// Set while an encounter (a distress level) is being played instead of a map level.
	/// </summary>
	public static DistressDefinition distressDefinition;

	public static bool autoPlayEnabled;

	private static GameDifficultyDefinition _gameDifficultyDefinition;

	private static Sounds _sounds;

	private static LeaderboardData _leaderboardData;

	public static User User { get; set; }

	public static LevelDefinition LevelDefinition { get; set; }

	public static RegionDefinition RegionDefinition { get; set; }

	/// <summary>
	/// Setting a different difficulty raises GameDispatch's DifficultyChanged.
	/// </summary>
	public static GameDifficultyDefinition GameDifficultyDefinition
	{
		get
		{
			return _gameDifficultyDefinition;
		}
		set
		{
			if (_gameDifficultyDefinition != value)
			{
				_gameDifficultyDefinition = value;
				Singleton<GameDispatch>.Instance.OnDifficultyChanged();
			}
		}
	}

	public static bool DistressLevel
	{
		get
		{
			return distressDefinition != null;
		}
	}

	/// <summary>
	/// The Sounds component of the loaded scene, looked up again after a scene change.
	/// </summary>
	public static Sounds Sounds
	{
		get
		{
			if (_sounds == null)
			{
				_sounds = Object.FindObjectOfType<Sounds>();
			}
			return _sounds;
		}
	}

	/// <summary>
	/// Empty until the server's leaderboards arrive; setting it raises GameDispatch's
	/// LeaderboardLoaded.
	/// </summary>
	public static LeaderboardData LeaderboardData
	{
		get
		{
			if (_leaderboardData == null)
			{
				_leaderboardData = new LeaderboardData();
			}
			return _leaderboardData;
		}
		set
		{
			_leaderboardData = value;
			Singleton<GameDispatch>.Instance.OnLeaderboardLoaded();
		}
	}

	/// <summary>
	/// Difficulties are sorted by id, so the first is the easiest.
	/// </summary>
	public static GameDifficultyDefinition EasiestGameDifficultyDefinition
	{
		get
		{
			if (metaData.gameDifficultyDefinitions.Count == 0)
			{
				return null;
			}
			return metaData.gameDifficultyDefinitions.Values[0];
		}
	}

	/// <summary>
	/// The first level of a region that is open from the start (one with no locking level).
	/// </summary>
	public static LevelDefinition FirstLevelDefinition
	{
		get
		{
			foreach (RegionDefinition regionDefinition in metaData.regionDefinitions.Values)
			{
				if (regionDefinition.levelCompletedRequirement == null && regionDefinition.FirstLevelDefinition != null)
				{
					return regionDefinition.FirstLevelDefinition;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Experience earned in a level is scaled by the difficulty being played.
	/// </summary>
	public static float ExperienceMultiplier
	{
		get
		{
			if (GameDifficultyDefinition == null)
			{
				return 1f;
			}
			return GameDifficultyDefinition.experienceMultiplier;
		}
	}

	/// <summary>
	/// The price of playing the current level at the current difficulty, the auto-play price when
	/// auto-play is on; null with no level selected.
	/// </summary>
	public static ItemPriceDefinition LevelCost
	{
		get
		{
			if (LevelDefinition == null || GameDifficultyDefinition == null)
			{
				return null;
			}
			if (autoPlayEnabled)
			{
				return LevelDefinition.AutoPlayCostForDifficulty(GameDifficultyDefinition.id);
			}
			return LevelDefinition.CostForDifficulty(GameDifficultyDefinition.id);
		}
	}

	public static bool ReplayCostsEnergy
	{
		get
		{
			ItemPriceDefinition levelCost = LevelCost;
			return levelCost != null && levelCost.CostCountForItemDefinition(CurrencyConstants.Instance.EnergyItemDefinition) > 0;
		}
	}

	public static bool MysteryShopAvailable
	{
		get
		{
			return User.LevelProgress(PlayerConstants.mysteryShopUnlockLevel).Completed;
		}
	}

	public static bool DailyMysteryUnlocked
	{
		get
		{
			return User.LevelProgress(PlayerConstants.dailyMysteryUnlockLevel).Completed;
		}
	}

	public static bool WorldMapLocked
	{
		get
		{
			return !User.LevelProgress(PlayerConstants.worldMapUnlockLevel).Completed;
		}
	}
}
