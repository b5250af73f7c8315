using System;
using System.Collections.Generic;

/// <summary>
/// One level: its map node, goals, segments, per-difficulty prices, ratings and drops, and the
/// rules that unlock and gate it. Levels sort in the order the map chains them, parents first.
/// </summary>
public class LevelDefinition : IComparable<LevelDefinition>
{
    public string id;
    public string displayName;
    public string nodeDisplayName;
    public string regionName;
    public string prefabName;
    public float xPosition;
    public float yPosition;
    public string parent;
    public List<string> children;

    public List<string> segments;
    public float distanceGoal;
    public int killGoal;
    public int comboGoal;
    public float tossGoal;
    public List<string> killGoalEnemyNames;

    /// <summary>
    /// The hero runs forward on his own; when false he holds his ground.
    /// </summary>
    public bool running;

    /// <summary>
    /// Key in MetaData.endlessDifficultyDefinitions; a level with none is not endless.
    /// </summary>
    public int endlessDifficultyId;

    /// <summary>
    /// Stars the player must have earned in all before playing; 0 for no star gate.
    /// </summary>
    public int requiredStarCount;

    /// <summary>
    /// Heroes allowed to play the level; null or empty allows every hero.
    /// </summary>
    public List<string> requiredHeroes;

    /// <summary>
    /// The following tables are keyed by game difficulty id; prices and drops are named.
    /// </summary>
    public Dictionary<int, string> costs;
    public Dictionary<int, string> autoPlayCosts;
    public Dictionary<int, float> minimumHeroRatings;
    public Dictionary<int, float> recommendedHeroRatings;
    public Dictionary<int, string> dropNames;

    public string preStoryBoardName;

    private RegionDefinition _regionDefinition;
    private LevelDescription _levelDescription;
    private List<HeroDefinition> _requiredHeroDefinitions;
    private StoryBoardDefinition _preStoryBoardDefinition;
    private int _chainDepth = -1;

    public static LevelDefinition LevelDefinitionForId(string levelId)
    {
        return MetaData.Instance.levelDefinitions.ValueForKey(levelId);
    }

    public RegionDefinition RegionDefinition
    {
        get
        {
            return MetaData.Instance.regionDefinitions.CachedValueForKey(ref _regionDefinition, regionName);
        }
    }

    public bool HasDistanceGoal
    {
        get
        {
            return distanceGoal > 0f;
        }
    }

    public bool HasKillGoal
    {
        get
        {
            return killGoal > 0;
        }
    }

    public bool HasComboGoal
    {
        get
        {
            return comboGoal > 0;
        }
    }

    public bool HasTossGoal
    {
        get
        {
            return tossGoal > 0f;
        }
    }

    public EndlessDifficultyDefinition EndlessDifficultyDefinition
    {
        get
        {
            return MetaData.Instance.endlessDifficultyDefinitions.ValueForKey(endlessDifficultyId);
        }
    }

    public bool Endless
    {
        get
        {
            return EndlessDifficultyDefinition != null;
        }
    }

    public LevelDescription LevelDescription
    {
        get
        {
            if (_levelDescription == null)
            {
                _levelDescription = new LevelDescription(this);
            }
            return _levelDescription;
        }
    }

    /// <summary>
    /// Null when the level allows every hero, so callers can tell "no list" from a list.
    /// </summary>
    public List<HeroDefinition> RequiredHeroDefinitions
    {
        get
        {
            if (requiredHeroes == null || requiredHeroes.Count == 0)
            {
                return null;
            }
            return MetaData.Instance.heroDefinitions.CachedValuesForKeys(ref _requiredHeroDefinitions, requiredHeroes);
        }
    }

    public StoryBoardDefinition PreStoryBoardDefinition
    {
        get
        {
            return MetaData.Instance.storyBoardDefinitions.CachedValueForKey(ref _preStoryBoardDefinition, preStoryBoardName);
        }
    }

    public ItemPriceDefinition CostForDifficulty(int gameDifficultyDefinitionId)
    {
        return MetaData.Instance.itemPriceDefinitions.ValueForKey(costs.ValueForKey(gameDifficultyDefinitionId));
    }

    public ItemPriceDefinition AutoPlayCostForDifficulty(int gameDifficultyDefinitionId)
    {
        return MetaData.Instance.itemPriceDefinitions.ValueForKey(autoPlayCosts.ValueForKey(gameDifficultyDefinitionId));
    }

    /// <summary>
    /// Auto-play is offered on exactly the difficulties that price it.
    /// </summary>
    public bool AutoPlayEnabled(GameDifficultyDefinition gameDifficultyDefinition)
    {
        return AutoPlayCostForDifficulty(gameDifficultyDefinition.id) != null;
    }

    /// <summary>
    /// Zero or less means the difficulty sets no rating requirement.
    /// </summary>
    public float MinimumHeroRatingForDifficulty(GameDifficultyDefinition gameDifficultyDefinition)
    {
        return minimumHeroRatings.ValueForKey(gameDifficultyDefinition.id, 0f);
    }

    public float RecommendedHeroRatingForDifficulty(GameDifficultyDefinition gameDifficultyDefinition)
    {
        return recommendedHeroRatings.ValueForKey(gameDifficultyDefinition.id, 0f);
    }

    public DropDefinition DropDefinitionForDifficulty(GameDifficultyDefinition gameDifficultyDefinition)
    {
        return MetaData.Instance.dropDefinitions.ValueForKey(dropNames.ValueForKey(gameDifficultyDefinition.id));
    }

    /// <summary>
    /// Every difficulty maps to the level's possible drops keyed by item name, empty where the
    /// difficulty drops nothing. Built on each read, as the difficulty table may be replaced.
    /// </summary>
    public Dictionary<GameDifficultyDefinition, Dictionary<string, DropDetail>> DropDetails
    {
        get
        {
            Dictionary<GameDifficultyDefinition, Dictionary<string, DropDetail>> result = new Dictionary<GameDifficultyDefinition, Dictionary<string, DropDetail>>();
            foreach (GameDifficultyDefinition gameDifficultyDefinition in MetaData.Instance.gameDifficultyDefinitions.Values)
            {
                Dictionary<string, DropDetail> dropDetails = new Dictionary<string, DropDetail>();
                DropDefinition dropDefinition = DropDefinitionForDifficulty(gameDifficultyDefinition);
                if (dropDefinition != null)
                {
                    foreach (DropDetail dropDetail in dropDefinition.drops)
                    {
                        dropDetails[dropDetail.itemName] = dropDetail;
                    }
                }
                result[gameDifficultyDefinition] = dropDetails;
            }
            return result;
        }
    }

    /// <summary>
    /// Never null: the user creates an empty record on first access.
    /// </summary>
    public LevelProgress LevelProgress
    {
        get
        {
            return User.Instance.LevelProgress(id);
        }
    }

    public bool Completed
    {
        get
        {
            return LevelProgress.Completed;
        }
    }

    public int CompletedStarCount
    {
        get
        {
            return LevelProgress.CompletedStarCount;
        }
    }

    public int Attempts
    {
        get
        {
            return LevelProgress.Attempts;
        }
    }

    public int StarCount(GameDifficultyDefinition gameDifficultyDefinition)
    {
        return LevelProgress.StarCount(gameDifficultyDefinition);
    }

    /// <summary>
    /// Full stars on every difficulty; endless levels give no stars.
    /// </summary>
    public int MaximumStarCount
    {
        get
        {
            if (Endless)
            {
                return 0;
            }
            return LevelProgress.MaxStars * MetaData.Instance.gameDifficultyDefinitions.Count;
        }
    }

    /// <summary>
    /// Open when its region is open on that difficulty and its parent, if any, has a star there.
    /// </summary>
    public bool UnlockedForGameDifficulty(GameDifficultyDefinition gameDifficultyDefinition)
    {
        if (RegionDefinition == null || !RegionDefinition.UnlockedDifficulty(gameDifficultyDefinition))
        {
            return false;
        }
        LevelDefinition parentLevelDefinition = LevelDefinitionForId(parent);
        return parentLevelDefinition == null || parentLevelDefinition.StarCount(gameDifficultyDefinition) > 0;
    }

    /// <summary>
    /// The play arrow marks an open level not yet won on that difficulty.
    /// </summary>
    public bool ShowPlayArrowForGameDifficulty(GameDifficultyDefinition gameDifficultyDefinition)
    {
        return UnlockedForGameDifficulty(gameDifficultyDefinition) && StarCount(gameDifficultyDefinition) == 0;
    }

    public bool Gated
    {
        get
        {
            return GatedByStarCount || GatedByHero;
        }
    }

    /// <summary>
    /// A level the player has ungated stays open whatever his star count.
    /// </summary>
    public bool GatedByStarCount
    {
        get
        {
            return requiredStarCount > 0 && !User.Instance.UngatedLevels.Contains(id) && User.Instance.CompletedStarCount < requiredStarCount;
        }
    }

    /// <summary>
    /// Gated while the player owns none of the heroes the level requires.
    /// </summary>
    public bool GatedByHero
    {
        get
        {
            if (RequiredHeroDefinitions == null)
            {
                return false;
            }
            foreach (HeroDefinition heroDefinition in RequiredHeroDefinitions)
            {
                if (User.Instance.OwnsHero(heroDefinition.name))
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Number of ancestors up the parent chain; a first level is 0.
    /// </summary>
    private int ChainDepth
    {
        get
        {
            if (_chainDepth < 0)
            {
                LevelDefinition parentLevelDefinition = LevelDefinitionForId(parent);
                _chainDepth = parentLevelDefinition == null ? 0 : parentLevelDefinition.ChainDepth + 1;
            }
            return _chainDepth;
        }
    }

    /// <summary>
    /// Shallower levels first; levels at the same depth order by id.
    /// </summary>
    public int CompareTo(LevelDefinition other)
    {
        int result = ChainDepth.CompareTo(other.ChainDepth);
        if (result != 0)
        {
            return result;
        }
        return string.CompareOrdinal(id, other.id);
    }
}
