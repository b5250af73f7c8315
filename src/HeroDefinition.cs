using System;
using System.Collections.Generic;

/// <summary>
/// A hero's tables: base stats, per-level, per-evolution, armor and module values, rating adders,
/// ability types, and the names of its prices and story board, resolved through MetaData and
/// cached on first use.
/// </summary>
public class HeroDefinition
{
    public string name;
    public string displayName;
    public string displayIcon;
    public int displayPriority;
    public string prefabName;

    public float depth;
    public float height;
    public float rangeLeewayLength;
    public float windDownDuration;
    public float defaultReactionTime;

    public string defaultAnimationSet;
    public int defaultAttackAnimationCount;
    public string moduleAnimationSet;
    public int moduleAttackAnimationCount;

    public int comboCountForHalfMaxSpeed;
    public float comboMaxExtraSpeed;
    public int comboCountForHalfMaxStagger;
    public float comboMaxExtraStagger;

    /// <summary>
    /// Values every stat starts from before level, evolution, armor and module apply; a stat left
    /// out starts at zero.
    /// </summary>
    public Dictionary<PlayerStat, float> baseStats;

    /// <summary>
    /// Experience at which each level ends; index i is the threshold leaving level i.
    /// </summary>
    public List<int> levelExperiences;
    public List<float> levelHealths;
    public List<float> levelStrengths;

    public List<float> evolutionArmors;
    public List<float> evolutionHealths;
    public List<float> evolutionStrengths;
    public List<float> evolutionSpeeds;
    public List<float> evolutionReactionTimes;

    public List<float> armorArmors;
    public PlayerStat armorCustomStat1Type;
    public List<float> armorCustomStat1Values;
    public bool armorCustomStat1IsMultiplier;
    public string armorCustomStat1Name;
    public string armorCustomStat1Format;
    public PlayerStat armorCustomStat2Type;
    public List<float> armorCustomStat2Values;
    public bool armorCustomStat2IsMultiplier;
    public string armorCustomStat2Name;
    public string armorCustomStat2Format;

    public List<float> moduleStrengths;
    public Type moduleActiveAbilityType;
    public List<float> moduleActiveAbilityMagnitudes;
    public List<float> moduleActiveAbilityDurations;
    public int moduleActiveAbilityRecharge;
    public Type modulePassiveAbilityType;
    public List<float> modulePassiveAbilityMagnitudes;
    public List<float> modulePassiveAbilityDurations;

    public List<float> heroRatingLevelAdders;
    public List<float> heroRatingEvolutionAdders;
    public List<float> heroRatingEvolutionMultipliers;
    public List<float> heroRatingArmorAdders;
    public List<float> heroRatingModuleAdders;

    /// <summary>
    /// Names in MetaData.itemPriceDefinitions; entry i is the price of step i + 1.
    /// </summary>
    public List<string> armorUpgradePrices;
    public List<string> moduleUpgradePrices;
    public List<string> evolutionPrices;
    public string buildPrice;
    public string buildStoryBoardName;

    private List<ItemPriceDefinition> _armorUpgradePriceDefinitions;
    private List<ItemPriceDefinition> _moduleUpgradePriceDefinitions;
    private List<ItemPriceDefinition> _evolutionPriceDefinitions;
    private ItemPriceDefinition _buildPriceDefinition;
    private StoryBoardDefinition _buildStoryBoard;
    private AbilityDescriptionDefinition _moduleActiveAbilityDescriptionDefinition;
    private AbilityDescriptionDefinition _modulePassiveAbilityDescriptionDefinition;

    public float BaseStat(PlayerStat playerStat)
    {
        return baseStats.ValueForKey(playerStat, 0f);
    }

    public List<ItemPriceDefinition> ArmorUpgradePriceDefinitions
    {
        get
        {
            return MetaData.Instance.itemPriceDefinitions.CachedValuesForKeys(ref _armorUpgradePriceDefinitions, armorUpgradePrices);
        }
    }

    public List<ItemPriceDefinition> ModuleUpgradePriceDefinitions
    {
        get
        {
            return MetaData.Instance.itemPriceDefinitions.CachedValuesForKeys(ref _moduleUpgradePriceDefinitions, moduleUpgradePrices);
        }
    }

    public List<ItemPriceDefinition> EvolutionPriceDefinitions
    {
        get
        {
            return MetaData.Instance.itemPriceDefinitions.CachedValuesForKeys(ref _evolutionPriceDefinitions, evolutionPrices);
        }
    }

    public ItemPriceDefinition BuildPriceDefinition
    {
        get
        {
            return MetaData.Instance.itemPriceDefinitions.CachedValueForKey(ref _buildPriceDefinition, buildPrice);
        }
    }

    /// <summary>
    /// Null for a hero whose building tells no story.
    /// </summary>
    public StoryBoardDefinition BuildStoryBoard
    {
        get
        {
            return MetaData.Instance.storyBoardDefinitions.CachedValueForKey(ref _buildStoryBoard, buildStoryBoardName);
        }
    }

    public AbilityDescriptionDefinition ModuleActiveAbilityDescriptionDefinition
    {
        get
        {
            if (_moduleActiveAbilityDescriptionDefinition == null)
            {
                _moduleActiveAbilityDescriptionDefinition = MetaData.Instance.abilityDescriptionDefinitions.ValueForKey(moduleActiveAbilityType);
            }
            return _moduleActiveAbilityDescriptionDefinition;
        }
    }

    public AbilityDescriptionDefinition ModulePassiveAbilityDescriptionDefinition
    {
        get
        {
            if (_modulePassiveAbilityDescriptionDefinition == null)
            {
                _modulePassiveAbilityDescriptionDefinition = MetaData.Instance.abilityDescriptionDefinitions.ValueForKey(modulePassiveAbilityType);
            }
            return _modulePassiveAbilityDescriptionDefinition;
        }
    }

    /// <summary>
    /// The upsell mystery the server offers the player for this hero; not cached, since the
    /// server replaces the offers.
    /// </summary>
    public MysteryDefinition UpsellMystery
    {
        get
        {
            return User.Instance.heroUpsellMysteries.ValueForKey(name);
        }
    }

    /// <summary>
    /// Each hero's game object is pooled under its own name, so swapping heroes never hands back
    /// another hero's object.
    /// </summary>
    public string PlayerGameObjectPoolName
    {
        get
        {
            return "Player" + name;
        }
    }
}
