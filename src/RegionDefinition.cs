/*
 * Describes one map region loaded from metadata and derives its progress from the region's levels.
 * Its level definitions come from MetaData's per-region table, are looked up by regionName on
 * first use and are then cached. Star totals, the first level and the lock state are all computed
 * by walking that table. A region is unlocked when it has levels and either names no requirement
 * level or that level is completed; a difficulty also needs enough completed stars. Static helpers
 * count unlocked regions across the metadata and the regions the user has attempted.
 */
using System.Collections.Generic;
using UnityEngine;

public class RegionDefinition
{
	public string regionName;
	public string displayName;
	public string longDisplayName;
	public string prefabName;
	public string levelCompletedRequirement;
	public Dictionary<int, int> difficultyStarLocks;
	public float xPosition;
	public float yPosition;
	public string sprite;
	public float mapWidth;
	public float mapHeight;

	private Dictionary<string, LevelDefinition> _levelDefinitions;
	private LevelDefinition _firstLevelDefinition;
	private	LevelDefinition _lockingLevelDefinition;

	public static RegionDefinition RegionDefinitionForName(string regionName)
	{
		return CollectionUtility.ValueForKey(MetaData.Instance.regionDefinitions, regionName);
	}

	public Dictionary<string, LevelDefinition> LevelDefinitions
	{
		get
		{
			// Only a non-null lookup is cached; if the region has no entry, the lookup is repeated
			// on every access.
			if(_levelDefinitions == null)
			{
				_levelDefinitions = CollectionUtility.ValueForKey(MetaData.Instance.LevelDefinitionsByRegion, regionName);
			}

			return _levelDefinitions;
		}
	}

	public LevelDefinition FirstLevelDefinition
	{
		get
		{
			if(_firstLevelDefinition != null)
			{
				return _firstLevelDefinition;
			}

			if(LevelDefinitions == null)
			{
				return null;
			}

			// Returns the first level without a parent in dictionary enumeration order, or null if
			// every level has a parent.
			foreach(var levelDefinition in LevelDefinitions.Values)
			{
				if(levelDefinition.parent == null)
				{
					return levelDefinition;
				}
			}

			return null;
		}
	}

	public int CompletedStarCount
	{
		get
		{
			// A region with no level table counts as zero stars, and the same holds in the other
			// totals.
			if(LevelDefinitions == null)
			{
				return 0;
			}

			var completedStarCount = 0;

			foreach(var levelDefinition in LevelDefinitions.Values)
			{
				completedStarCount += levelDefinition.CompletedStarCount;
			}

			return completedStarCount;
		}
	}

	/// <summary>
	/// Sums each level's StarCount for the given difficulty, unlike CompletedStarCount, which sums
	/// each level's CompletedStarCount.
	/// </summary>
	public int CompletedStarCountForDifficulty(GameDifficultyDefinition gameDifficultyDefinition)
	{
		if(LevelDefinitions == null)
		{
			return 0;
		}

		var completedStarCount = 0;

		foreach(var levelDefinition in LevelDefinitions.Values)
		{
			completedStarCount += levelDefinition.StarCount(gameDifficultyDefinition);
		}

		return completedStarCount;
	}

	public int MaximumStarCount
	{
		get
		{
			if(LevelDefinitions == null)
			{
				return 0;
			}

			var maximumStarCount = 0;

			foreach(var levelDefinition in LevelDefinitions.Values)
			{
				maximumStarCount += levelDefinition.MaximumStarCount;
			}

			return maximumStarCount;
		}
	}

	public int MaximumStarCountPerDifficulty
	{
		get
		{
			if(LevelDefinitions == null)
			{
				return 0;
			}

			// Counts every level at LevelProgress.MaxStars. For example, if MaxStars were 3, a
			// region with 10 levels gives 30.
			return LevelDefinitions.Count * LevelProgress.MaxStars;
		}
	}

	public bool Unlocked
	{
		get
		{
			// This is checked first, so an empty region stays locked even when it has no
			// requirement level.
			if(!HasLevels)
			{
				return false;
			}

			if(LockingLevelDefinition == null)
			{
				return true;
			}

			// A requirement level with no progress record counts as not completed.
			if(LockingLevelDefinition.LevelProgress == null || !LockingLevelDefinition.LevelProgress.Completed)
			{
				return false;
			}

			return true;
		}
	}

	public bool HasLevels
	{
		get
		{
			return LevelDefinitions != null && LevelDefinitions.Count > 0;
		}
	}

	public bool UnlockedDifficulty(GameDifficultyDefinition gameDifficultyDefinition)
	{
		// Compares the region's overall completed stars with the difficulty's lock. For example,
		// with a lock of 12, 15 completed stars unlock the difficulty and 11 do not.
		return Unlocked && CompletedStarCount >= StarLock(gameDifficultyDefinition);
	}

	public int StarLock(GameDifficultyDefinition gameDifficultyDefinition)
	{
		// A difficulty id missing from difficultyStarLocks has a lock of 0, so it needs only the
		// region to be unlocked.
		if (difficultyStarLocks.ContainsKey(gameDifficultyDefinition.id))
		{
			return difficultyStarLocks[gameDifficultyDefinition.id];
		}

		return 0;
	}

	public LevelDefinition LockingLevelDefinition
	{
		get
		{
			// The lookup is cached once it succeeds; a null result is retried on the next access.
			if(_lockingLevelDefinition == null && levelCompletedRequirement != null)
			{
				_lockingLevelDefinition = LevelDefinition.LevelDefinitionForId(levelCompletedRequirement);
			}

			return _lockingLevelDefinition;
		}
	}

	public static int RegionsUnlocked
	{
		get
		{
			var regionsUnlocked = 0;
			// Walks every region in the metadata, so each access evaluates Unlocked for all
			// regions.
			foreach (var regionDefinition in MetaData.Instance.regionDefinitions.Values)
			{
				if (regionDefinition.Unlocked)
				{
					regionsUnlocked += 1;
				}
			}

			return regionsUnlocked;

		}
	}

	public static int RegionsWithAttempts
	{
		get
		{
			// The set removes duplicates by region, so three attempted levels in one region count
			// once.
			var regionsAttempted = new HashSet<RegionDefinition>();

			foreach(var levelId in User.Instance.levelProgresses.Keys)
			{
				var levelDefinition = CollectionUtility.ValueForKey(MetaData.Instance.levelDefinitions, levelId);
				// Level ids in the user's progress that are unknown to the metadata are skipped,
				// as are levels with no attempts.
				if(levelDefinition == null) { continue; }
				if(levelDefinition.Attempts <= 0) { continue; }

				regionsAttempted.Add(levelDefinition.RegionDefinition);
			}

			return regionsAttempted.Count;
		}
	}

	public string LongDisplayName
	{
		get
		{
			// Only null falls back to displayName; an empty longDisplayName is returned as it is.
			if(longDisplayName == null)
			{
				return displayName;
			}
			else
			{
				return longDisplayName;
			}
		}
	}
}
