/*
 * Tracks one hero's saved progression (evolution count, experience, armor level and module level)
 * and derives everything else from the HeroDefinition found by heroName: the level from experience
 * thresholds, stat multipliers and adders from per-level tables, a rating, the price of each next
 * upgrade, and localized display strings. Each purchase method charges through User, raises its
 * counter, queues and sends a command on RequestQueue, and then raises a GameDispatch event.
 * PlayerValueArray is built once per instance and gets armor and module stats under two source
 * tags, which the Apply and Unapply methods add and remove as a group. Animation and particle
 * names are cached per instance and cleared when the module level changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HeroProgress
{
    /// <summary>
    /// Key into MetaData's hero definitions; every table lookup in this class goes through the
    /// definition it resolves to.
    /// </summary>
    public string heroName;
    /// <summary>
    /// Running count of evolutions bought across all sub-steps. Evolution tables are indexed by it
    /// directly, and EvolutionLevel and EvolutionAtCurrentLevel split it into groups of
    /// subEvolutionCount.
    /// </summary>
    public int evolution;
    /// <summary>
    /// Total accumulated experience, compared against the definition's levelExperiences thresholds
    /// by Level.
    /// </summary>
    public int experience;
    /// <summary>
    /// 0 means no armor built yet. Armor tables are read at armorLevel - 1, so level 1 reads entry
    /// 0, while price tables are read at armorLevel, which is the upgrade still to buy.
    /// </summary>
    public int armorLevel;
    /// <summary>
    /// Same indexing as armorLevel. Any value above 0 also switches the animation set and attack
    /// count.
    /// </summary>
    public int moduleLevel;
    /// <summary>
    /// Divided by the definition's recharge in ModuleAbilityCooldownPercent. Copy does not carry it
    /// over.
    /// </summary>
    public int moduleAbilityCooldown;

    /// <summary>
    /// Cache slot passed by reference to the lookup in HeroDefinition.
    /// </summary>
    private HeroDefinition _heroDefinition;
	/// <summary>
	/// Index where the Level scan starts, and the value it last returned. The Level setter writes
	/// it directly.
	/// </summary>
	private int cachedLevel;

    /// <summary>
    /// Tag for every value ApplyArmorStats sets, so that UnapplyArmorStats can remove them all in
    /// one call.
    /// </summary>
    private string armorSource = "ArmorStatSource";
	/// <summary>
	/// Tag for the values ApplyModuleStats sets, removed together by UnapplyModuleStats.
	/// </summary>
	private string moduleSource = "ModuleStatSource";

    public int EvolutionLevel
    {
        get
        {
            // Integer division: with subEvolutionCount 3, evolution 0 to 2 gives 0 and evolution 3
            // to 5 gives 1.
            return evolution / PlayerConstants.subEvolutionCount;
        }
    }

    public int EvolutionAtCurrentLevel
    {
        get {
            // Position inside the current group, from 1 to subEvolutionCount. With 3, evolution 1
            // gives 1, evolution 3 gives 3 and evolution 4 gives 1 again. Evolution 0 gives 0,
            // because the C# remainder of -1 is -1.
            return (evolution - 1) % PlayerConstants.subEvolutionCount + 1;
        }
    }
	
	public HeroDefinition HeroDefinition {
        get {
            // Resolves heroName in MetaData's heroDefinitions, with _heroDefinition passed by
            // reference as the cache slot, so changing heroName alone does not clear an already
            // filled slot.
            return CollectionUtility.CachedValueForKey<HeroDefinition>(MetaData.Instance.heroDefinitions, ref this._heroDefinition, heroName, null);
        }
	}
	
	public HeroProgress Copy
	{
		get {
			// Copies only the five progression fields. The copy starts with empty caches and
			// resolves its own definition and level, so changing it leaves this instance
			// untouched.
			return new HeroProgress() { heroName = heroName, evolution = evolution, experience = experience, armorLevel = armorLevel, moduleLevel = moduleLevel };
		}
	}
	
	public int Level
	{
		get
		{
			// Scans up from the cached index for the first threshold above experience, or stops at
			// the last index. With thresholds [100, 250, 500]: experience 50 gives 0, 175 gives 1,
			// and 600 reaches index 2, the last, giving 2. The scan never moves below cachedLevel.
			for(int i = cachedLevel; i < this.HeroDefinition.levelExperiences.Count; ++i)
            {				
                if(i >= (this.HeroDefinition.levelExperiences.Count - 1) || this.HeroDefinition.levelExperiences[i] > experience)
                {
                    cachedLevel = i;
					return cachedLevel;
                }
            }
            // Reached only when cachedLevel is already at or past the table's end, or the table is
            // empty.
            return 0;
		}
	
		set
        {
            cachedLevel = value;
            // Sets experience to the threshold of the previous index, so the getter lands on the
            // same level. With thresholds [100, 250, 500], setting level 2 stores 250.
            this.experience = this.HeroDefinition.levelExperiences.ElementAtIndex(this.cachedLevel-1, this.HeroDefinition.levelExperiences.LastElement(0), 0);
        }
    }

    private PlayerValueArray _playerValueArray;
    public PlayerValueArray PlayerValueArray
    {
        get {
            // Created once and bound to this progress, so the stat values reflect this hero's
            // later changes through that back-reference. Armor and module stats are set again on
            // each read, so they follow those levels as in battle.
            if (_playerValueArray == null)
            {
                _playerValueArray = new PlayerValueArray();
                _playerValueArray.heroProgress = this;
            }
            ApplyArmorStats(_playerValueArray);
            ApplyModuleStats(_playerValueArray);
            return _playerValueArray;
        }
    }
	
	public float PercentToNextLevel
	{
		get
		{
			int level = Level;
			int currentLevelExperience = this.HeroDefinition.levelExperiences.ElementAtIndex(level-1, 0, 0);
            // At the last level the next threshold is -1, so the check below returns 0 instead of
            // computing a fraction.
            int nextLevelExperience = level < this.HeroDefinition.levelExperiences.Count - 1 ? this.HeroDefinition.levelExperiences[level] : -1;
			
			// Also guards against equal thresholds, which would otherwise divide by zero.
			if(nextLevelExperience <= currentLevelExperience)
				return 0;
			
			// With thresholds [100, 250, 500], level 1 and experience 175: (175-100)/(250-100) = 0.5.
			float percent = (experience - currentLevelExperience) / (float)(nextLevelExperience - currentLevelExperience);
		
			return percent;
		}
	}
	
	public void GainExperience(int experienceGained)
	{
		// Level is read before and after the change, so one large gain that crosses several
		// thresholds still raises a single level-changed event and passes the old level to the
		// dialog.
		int previousLevel = Level;
        experience += experienceGained;
		int newLevel = Level;
        // Raised on every call, even when the level stays the same.
        Singleton<GameDispatch>.Instance.OnExperienceChanged(this);

        if(previousLevel != newLevel)
        {
            Singleton<GameDispatch>.Instance.OnLevelChanged(this);
            LevelUpDialogController.HeroLeveledUp(this, previousLevel);
        }
	}

	public int DisplayLevel
    {
        get {
            // Level is zero-based; players see it one-based, so index 0 shows as 1.
            return Level + 1;
        }
	}

	/// <summary>
	/// The three Complete flags are true once the matching price table yields null at the current
	/// count, meaning there is no further purchase.
	/// </summary>
	public bool ArmorComplete
    {
        get {
            return this.NextArmorUpgrade == null;
        }
    }

    public bool ModuleComplete
    {
        get {
            return this.NextModuleUpgrade == null;
        }
    }
    
    public bool EvolutionComplete
    {
        get {
            return this.NextEvolution == null;
        }
    }

    public bool EvolutionSubComplete
    {
        get {
            // True at the last sub-step of a group: with subEvolutionCount 3, at evolution 3 or 6.
            return this.EvolutionAtCurrentLevel == PlayerConstants.subEvolutionCount;
        }
    }
	
	public float ArmorMultiplier
	{
		get
		{
			// The four evolution multipliers below and ReactionTimeAdder are indexed by the
			// evolution count itself, so evolution 0 reads entry 0.
			return this.HeroDefinition.evolutionArmors.ElementAtIndex(evolution, this.HeroDefinition.evolutionArmors.LastElement(0), 0);
		}
	}
	
	public float HealthMultiplier
	{
		get
		{
			return this.HeroDefinition.evolutionHealths.ElementAtIndex(evolution, this.HeroDefinition.evolutionHealths.LastElement(0), 0);
		}
	}
	
	public float StrengthMultiplier
	{
		get
		{
			return this.HeroDefinition.evolutionStrengths.ElementAtIndex(evolution, this.HeroDefinition.evolutionStrengths.LastElement(0), 0);
		}
	}
	
	public float SpeedMultiplier
	{
		get
		{
			return this.HeroDefinition.evolutionSpeeds.ElementAtIndex(evolution, this.HeroDefinition.evolutionSpeeds.LastElement(0), 0);
		}
	}

    public float ReactionTimeAdder
    {
        get {
            return this.HeroDefinition.evolutionReactionTimes.ElementAtIndex(evolution, this.HeroDefinition.evolutionReactionTimes.LastElement(0), 0);
        }
    }
	
	public float HealthAdder
	{
		get {
			// Level-based adders use the zero-based Level as the index.
			return this.HeroDefinition.levelHealths.ElementAtIndex(Level, this.HeroDefinition.levelHealths.LastElement(0), 0);
		}
	}
	
	public float StrengthAdder
	{
		get {
			return this.HeroDefinition.levelStrengths.ElementAtIndex(Level, this.HeroDefinition.levelStrengths.LastElement(0), 0);
		}
	}

    public float ArmorArmorAdder
    {
        get {
            // Armor and module tables are read at level - 1, so the first purchased level reads
            // entry 0.
            return this.HeroDefinition.armorArmors.ElementAtIndex(armorLevel - 1, this.HeroDefinition.armorArmors.LastElement(0), 0);
        }
    }

    public float ArmorCustomStat1Value
    {
        get {
            return this.HeroDefinition.armorCustomStat1Values.ElementAtIndex(armorLevel - 1, this.HeroDefinition.armorCustomStat1Values.LastElement(0), 0);
        }
    }

    public float ArmorCustomStat2Value
    {
        get {
            return this.HeroDefinition.armorCustomStat2Values.ElementAtIndex(armorLevel - 1, this.HeroDefinition.armorCustomStat2Values.LastElement(0), 0);
        }
    }

    public float ModuleStrengthAdder
    {
        get {
            return this.HeroDefinition.moduleStrengths.ElementAtIndex(moduleLevel - 1, this.HeroDefinition.moduleStrengths.LastElement(0), 0);
        }
    }

    public float ModuleActiveAbilityMagnitude
    {
        get {
            // The module ability lookups pass -1 as the last argument where the other lookups pass
            // 0.
            return this.HeroDefinition.moduleActiveAbilityMagnitudes.ElementAtIndex(moduleLevel - 1, this.HeroDefinition.moduleActiveAbilityMagnitudes.LastElement(0), -1);
        }
    }

    public float ModuleActiveAbilityDuration
    {
        get {
            return this.HeroDefinition.moduleActiveAbilityDurations.ElementAtIndex(moduleLevel - 1, this.HeroDefinition.moduleActiveAbilityDurations.LastElement(0), -1);
        }
    }

    public float ModulePassiveAbilityMagnitude
    {
        get {
            return this.HeroDefinition.modulePassiveAbilityMagnitudes.ElementAtIndex(moduleLevel - 1, this.HeroDefinition.modulePassiveAbilityMagnitudes.LastElement(0), -1);
        }
    }

    public float ModulePassiveAbilityDuration
    {
        get {
            return this.HeroDefinition.modulePassiveAbilityDurations.ElementAtIndex(moduleLevel - 1, this.HeroDefinition.modulePassiveAbilityDurations.LastElement(0), -1);
        }
    }
	
	public static string StrengthString
	{
		get
		{
			// Static labels are localized again on every read and are not cached.
			return TextLocalizer.Localize(LocalizeIds.hero_strength);
		}
	}
	
	public static string MaxArmorString
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_armor);
		}
	}
	
	public static string MaxHealthString
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_health);
		}
	}
	
	public static string RangeString
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_range);
		}
	}
	
	public static string ReactionTimeString
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_reaction);
		}
	}
	
	public static string CritFractionString
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_crit);
		}
	}
	
	public static string StaggerForceString
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_stagger);
		}
	}
	
	public static string SpeedString
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_speed);
		}
	}
	
	public static string DazedDurationString
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_dazed);
		}
	}
	
	public static string HeroRatingString
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_rating);
		}
	}
	
	public static string LevelString
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_level);
		}
	}
	
	public static string ArmorLevelString
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_armor_level);
		}
	}
	
	public static string ModuleLevelString
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_module_level);
		}
	}
	
	public static string ArmorLevelStringShort
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_armor_level_short);
		}
	}
	
	public static string ModuleLevelStringShort
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_module_level_short);
		}
	}

    public string UpgradeArmorActionString
    {
        get {
            // A level of 0 or less shows the build wording; later levels show the upgrade wording.
            if(armorLevel <= 0)
            {
                return TextLocalizer.Localize(LocalizeIds.hero_armor_build);
            } else {
                return TextLocalizer.Localize(LocalizeIds.hero_armor_upgrade);
            }
        }
    }

    public string UpgradeModuleActionString
    {
        get {
            if (moduleLevel <= 0)
            {
                return TextLocalizer.Localize(LocalizeIds.hero_module_build);
            } else {
                return TextLocalizer.Localize(LocalizeIds.hero_module_upgrade);
            }
        }
    }

    public string EvolveActionString
    {
        get {
            // The major wording appears one step before a group completes: with subEvolutionCount
            // 3, at evolution 2, so the next purchase reaches 3.
            if(EvolutionAtCurrentLevel == PlayerConstants.subEvolutionCount - 1)
            {
                return TextLocalizer.Localize(LocalizeIds.hero_evolve_major);
            } else {
                return TextLocalizer.Localize(LocalizeIds.hero_evolve_minor);
            }
        }
    }
	
	public static string BuildActionString
	{
		get
		{
			return TextLocalizer.Localize(LocalizeIds.hero_assemble);
		}
	}
	
	public string LevelFormattedValue
	{
		get
		{
			// Uses the one-based DisplayLevel, not Level.
			return string.Format("{0} {1}", LevelString, DisplayLevel);
		}
	}

    public string ArmorLevelFormattedValue
    {
        get {
            return string.Format("{0} {1}", ArmorLevelString, armorLevel);
        }
    }

    public string ModuleLevelFormattedValue
    {
        get {
            return string.Format("{0} {1}", ModuleLevelString, moduleLevel);
        }
    }

    public string ArmorLevelFormattedValueShort
    {
        get {
            return string.Format("{0} {1}", ArmorLevelStringShort, armorLevel);
        }
    }

    public string ModuleLevelFormattedValueShort
    {
        get {
            return string.Format("{0} {1}", ModuleLevelStringShort, moduleLevel);
        }
    }
	
	public static string PowerString
	{
		get
		{
			return StringUtility.Localize(LocalizeIds.hero_power_string);
		}
	}
	
	public string PowerMultiplierFormattedValue
	{
		get
		{
			// Shows ArmorMultiplier with at most one decimal: 1.5 gives "x1.5" and 2 gives "x2".
			return string.Format("x{0:#,0.#}", ArmorMultiplier);
		}
	}
	
	public string SpeedMultiplierFormattedValue
	{
		get
		{
			return string.Format("x{0:#,0.##}", SpeedMultiplier);
		}
	}

    public string ReactionTimeAdderFormattedValue
    {
        get {
            return string.Format("+{0:#,0.##}", ReactionTimeAdder);
        }
    }
	
	public string StrengthFormattedValue
	{
		get
		{
			// Each read goes through PlayerValueArray, which reapplies armor and module stats
			// first, so these values include equipment bonuses. The "#,0.##" format gives 1234.567
			// as "1,234.57" in cultures that use comma grouping.
			return string.Format("{0:#,0.##}", PlayerValueArray[(int)PlayerStat.Strength]);
		}
	}
	
	public string MaxArmorFormattedValue
	{
		get
		{
			return string.Format("{0:#,0.##}", PlayerValueArray[(int)PlayerStat.MaxArmor]);
		}
	}
	
	public string MaxHealthFormattedValue
	{
		get
		{
			return string.Format("{0:#,0.##}", PlayerValueArray[(int)PlayerStat.MaxHealth]);
		}
	}
	
	public string RangeFormattedValue
	{
		get
		{
			// Displayed range is targeting length plus attack range, the range the hero plays with.
			return string.Format("{0:#,0.##}", PlayerValueArray[(int)PlayerStat.TargetingLength]+PlayerValueArray[(int)PlayerStat.AttackRange]);
		}
	}
	
	public string ReactionTimeFormattedValue
	{
		get
		{
			return string.Format("{0:#,0.##}", PlayerValueArray[(int)PlayerStat.ReactionTime]);
		}
	}
	
	public string CritFractionFormattedValue
	{
		get
		{
			// P1 shows a fraction as a percentage with one decimal: 0.125 shows as 12.5 percent.
			return string.Format("{0:P1}", PlayerValueArray[(int)PlayerStat.CritFraction]);
		}
	}
	
	public string StaggerForceFormattedValue
	{
		get
		{
			return string.Format("{0:#,0.##}", PlayerValueArray[(int)PlayerStat.StaggerForce]);
		}
	}
	
	public string SpeedFormattedValue
	{
		get
		{
			return string.Format("{0:#,0.##}", PlayerValueArray[(int)PlayerStat.Speed]);
		}
	}
	
	public string DazedDurationFormattedValue
	{
		get
		{
			// The trailing s is copied as a literal suffix: 1.5 gives "1.5s".
			return string.Format("{0:#,0.##s}", PlayerValueArray[(int)PlayerStat.DazedDuration]);
		}
	}

    public string ArmorCustomStat1ModifierFormattedValue
    {
        get {
            // A format string in the definition takes precedence. Otherwise the generic formatter
            // is used, which can return null.
            if(HeroDefinition.armorCustomStat1Format != null)
            {
                return string.Format(HeroDefinition.armorCustomStat1Format, ArmorCustomStat1Value);
            } else {
                return HeroProgress.ArmorCustomStatFormattedValue(this.HeroDefinition.armorCustomStat1IsMultiplier, this.ArmorCustomStat1Value);
            }
        }
    }

    public string ArmorCustomStat2ModifierFormattedValue
    {
        get {
            if(HeroDefinition.armorCustomStat2Format != null)
            {
                return string.Format(HeroDefinition.armorCustomStat2Format, ArmorCustomStat2Value);
            } else {
                return HeroProgress.ArmorCustomStatFormattedValue(this.HeroDefinition.armorCustomStat2IsMultiplier, this.ArmorCustomStat2Value);
            }
        }
    }

    /// <summary>
    /// Returns null when the value changes nothing. For multipliers: 1 gives null and 1.2 gives
    /// "x1.2". For adders: 3 gives "+3", -2 gives "-2" and 0 gives null.
    /// </summary>
    public static string ArmorCustomStatFormattedValue(bool isMultiplier, float value)
    {
        if(isMultiplier)
        {
            if (value != 1)
            {
                return string.Format("x{0:#,0.#}", value);
            }
        } else {
            if (value > 0)
            {
                return string.Format("+{0:#,0.#}", value);
            }
            else if (value < 0)
            {
                return string.Format("{0:#,0.#}", value);
            }
        }

        return null;
    }

    public string ArmorArmorAdderFormattedValue
    {
        get {
            return string.Format("+{0:#,0.#}", this.ArmorArmorAdder);
        }
    }

    public string ArmorCustomStat1FormattedValue
    {
        get
        {
            // The definition's stat type is cast to its integer value to index the array, so the
            // shown value is the hero's total for that stat, not just the armor bonus.
            return string.Format("{0:#,0.##}", PlayerValueArray[(int)this.HeroDefinition.armorCustomStat1Type]);
        }
    }

    public string ArmorCustomStat2FormattedValue
    {
        get
        {
            return string.Format("{0:#,0.##}", PlayerValueArray[(int)this.HeroDefinition.armorCustomStat2Type]);
        }
    }

    public string ModuleStrengthAdderFormattedValue
    {
        get {
            return string.Format("+{0:#,0.#}", this.ModuleStrengthAdder);
        }
    }
	
	public List<string> StatNames
	{
		get {
			// Parallel to StatFormattedValues: entry i here labels entry i there, 17 entries each.
			// Any addition or reordering must be made in both lists.
			return new List<string>() 
			{		
					LevelString,
					ArmorLevelString,
					ModuleLevelString,
					HeroRatingString,
					StrengthString,
					MaxArmorString,
					MaxHealthString,
					RangeString,
					ReactionTimeString,
					CritFractionString,
					StaggerForceString,
					SpeedString,
					DazedDurationString,
                    HeroDefinition.armorCustomStat1Name,
                    HeroDefinition.armorCustomStat2Name,
                    HeroDefinition.ModuleActiveAbilityDescriptionDefinition.displayName,
                    HeroDefinition.ModulePassiveAbilityDescriptionDefinition.displayName
			};
		}
	}
	
	public List<string> StatFormattedValues
	{
		get
		{
			// Same order as StatNames. The first three entries are raw numbers, and the last two
			// are the module abilities' short descriptions, which read "Locked" in rich-text color
			// until the ability becomes available.
			return new List<string>()
			{
					DisplayLevel.ToString(),
                    armorLevel.ToString(),
                    moduleLevel.ToString(),
					HeroRating.ToString(),
					StrengthFormattedValue,
					MaxArmorFormattedValue,
					MaxHealthFormattedValue,
					RangeFormattedValue,
					ReactionTimeFormattedValue,
					CritFractionFormattedValue,
					StaggerForceFormattedValue,
					SpeedFormattedValue,
					DazedDurationFormattedValue,
					ArmorCustomStat1FormattedValue,
					ArmorCustomStat2FormattedValue,
					ModuleActiveAbilityShortDescription,
					ModulePassiveAbilityShortDescription
			};
		}
	}
	
	public int HeroRating
	{
        get {
            // Four adders are summed and then scaled by the evolution multiplier. Adders 10, 5, 3
            // and 2 with multiplier 1.5 give 20 × 1.5 = 30. The level and evolution adders use a
            // two-argument lookup, unlike the others.
            float levelAdder = this.HeroDefinition.heroRatingLevelAdders.ElementAtIndex(Level, 0);
            float evolutionAdder = this.HeroDefinition.heroRatingEvolutionAdders.ElementAtIndex(evolution, 0);
            float evolutionMultiplier = this.HeroDefinition.heroRatingEvolutionMultipliers.ElementAtIndex(evolution, this.HeroDefinition.heroRatingEvolutionMultipliers.LastElement(0), 0);
            float armorAdder = this.HeroDefinition.heroRatingArmorAdders.ElementAtIndex(armorLevel - 1, this.HeroDefinition.heroRatingArmorAdders.LastElement(0), 0);
            float moduleAdder = this.HeroDefinition.heroRatingModuleAdders.ElementAtIndex(moduleLevel - 1, this.HeroDefinition.heroRatingModuleAdders.LastElement(0), 0);

            return Mathf.RoundToInt((levelAdder + evolutionAdder + armorAdder + moduleAdder) * evolutionMultiplier);
        }
	}

	public bool EvolveHero(
        VoidDelegate retryDelegate = null,
        VoidDelegate failDelegate = null,
        VoidDelegate successDelegate = null
	)
	{
        // The price is read before the counter changes, so the charge is for the current index.
        // When the purchase fails, nothing changes and false is returned.
        if(!User.Instance.MakePurchase(NextEvolution, "Evolve Hero", retryDelegate: retryDelegate, failDelegate: failDelegate))
        {
            return false;
        }

        // Raised locally before the server command is queued, so the UI reflects the new state at
        // once.
        evolution ++;
		
        UpgradeHeroCommand upgradeHero = new UpgradeHeroCommand();
        upgradeHero.heroName = heroName;
        
        MonoBehaviorSingleton<RequestQueue>.Instance.AddRequest(upgradeHero);
		MonoBehaviorSingleton<RequestQueue>.Instance.SendRequests();

		// The success callback runs before the GameDispatch event is raised.
		if(successDelegate != null)
			successDelegate();
		Singleton<GameDispatch>.Instance.OnEvolutionChanged(this);
        return true;
	}

    public bool UpgradeArmor(
        VoidDelegate retryDelegate = null, 
        VoidDelegate failDelegate = null, 
        VoidDelegate successDelegate = null
    )
    {
        // Same flow as EvolveHero: charge, raise the counter, queue and send the command, run the
        // callback, raise the event. At armorLevel 0 this buys price entry 0, the build.
        if(!User.Instance.MakePurchase(NextArmorUpgrade, "Upgrade Armor", retryDelegate: retryDelegate, failDelegate: failDelegate))
        {
            return false;
        }

		armorLevel ++;

        UpgradeArmorCommand upgradeArmor = new UpgradeArmorCommand();
        // The command carries the definition's name, where the evolve and module commands carry
        // heroName.
        upgradeArmor.heroName = HeroDefinition.name;

        MonoBehaviorSingleton<RequestQueue>.Instance.AddRequest(upgradeArmor);
        MonoBehaviorSingleton<RequestQueue>.Instance.SendRequests();

        if (successDelegate != null)
            successDelegate();
        Singleton<GameDispatch>.Instance.OnArmorChanged(this);
        return true;
    }

    public bool UpgradeModule(
        VoidDelegate retryDelegate = null, 
        VoidDelegate failDelegate = null, 
        VoidDelegate successDelegate = null
    )
    {
        // Same flow as UpgradeArmor, with the extra cache reset below.
        if(!User.Instance.MakePurchase(NextModuleUpgrade, "Upgrade Module", retryDelegate: retryDelegate, failDelegate: failDelegate))
        {
            return false;
        }

        moduleLevel++;

        UpgradeModuleCommand upgradeModule = new UpgradeModuleCommand();
        upgradeModule.heroName = heroName;

        MonoBehaviorSingleton<RequestQueue>.Instance.AddRequest(upgradeModule);
        MonoBehaviorSingleton<RequestQueue>.Instance.SendRequests();

        if (successDelegate != null)
            successDelegate();
        Singleton<GameDispatch>.Instance.OnModuleChanged(this);

        // Module level switches the animation set, so the cached particle and animation names are
        // rebuilt.
        _attackParticleStrings = null;
        _ultraIntroParticleString = _ultraParticleString = _idleAnimation = null;

        return true;
    }

    public ItemPriceDefinition NextArmorUpgrade
    {
        get {
            // Indexed by the current count: armorLevel 0 reads the first price and armorLevel 1
            // the second. A null result ends further upgrades for the Complete and Can properties.
            return this.HeroDefinition.ArmorUpgradePriceDefinitions.ElementAtIndex(armorLevel, null);
        }
    }

    public ItemPriceDefinition NextModuleUpgrade
    {
        get {
            return this.HeroDefinition.ModuleUpgradePriceDefinitions.ElementAtIndex(moduleLevel, null);
        }
    }

    public ItemPriceDefinition NextEvolution
    {
        get {
            return this.HeroDefinition.EvolutionPriceDefinitions.ElementAtIndex(evolution, null);
        }
    }

    public ItemDefinition ArmorPiece
    {
        get {
            // Price entry of the level already bought, armorLevel - 1. The returned item is the
            // hero-component item in that price's cost, or null when there is none. The same holds
            // for ModulePiece and HeroPiece.
            ItemPriceDefinition itemPriceDefinition = this.HeroDefinition.ArmorUpgradePriceDefinitions.ClampedElementAtIndex(armorLevel - 1);
            return itemPriceDefinition.HeroComponentItemDefinition;
        }
    }

    public ItemDefinition ModulePiece
    {
        get {
            ItemPriceDefinition itemPriceDefinition = this.HeroDefinition.ModuleUpgradePriceDefinitions.ClampedElementAtIndex(moduleLevel - 1);
            return itemPriceDefinition.HeroComponentItemDefinition;
        }
    }

    public ItemDefinition HeroPiece
    {
        get {
            ItemPriceDefinition itemPriceDefinition = this.HeroDefinition.EvolutionPriceDefinitions.ClampedElementAtIndex(evolution - 1);
            return itemPriceDefinition.HeroComponentItemDefinition;
        }
    }

    public bool CanUpgradeArmor
    {
        get {
            // A null price short-circuits, so CanAffordPurchase is only called with an existing
            // price.
            return NextArmorUpgrade != null && User.Instance.CanAffordPurchase(NextArmorUpgrade);
        }
    }

    public bool CanUpgradeModule
    {
        get {
            return NextModuleUpgrade != null && User.Instance.CanAffordPurchase(NextModuleUpgrade);
        }
    }

    public bool CanEvolveHero
    {
        get {
            return NextEvolution != null && User.Instance.CanAffordPurchase(NextEvolution);
        }
    }

    public int UpgradeCount
    {
        get {
            // Number of affordable next purchases, from 0 to 3.
            int result = 0;

            if (CanUpgradeArmor)
            {
                result ++;
            }

            if (CanUpgradeModule)
            {
                result ++;
            }

            if (CanEvolveHero)
            {
                result ++;
            }

            return result;
        }
    }

    public bool HasBeenUpgraded
    {
        get {
            // True once any of the three counters has risen above 0.
            return evolution >= 1 || armorLevel >= 1 || moduleLevel >= 1;
        }
    }

    public int AttackAnimationCount
    {
        get {
            // Any module level above 0 switches both the attack count and the animation set to
            // their module variants.
            if(moduleLevel > 0)
            {
                return this.HeroDefinition.moduleAttackAnimationCount;
            } else {
                return this.HeroDefinition.defaultAttackAnimationCount;
            }
        }
    }

    public string AnimationSet
    {
        get {
            if(moduleLevel > 0)
            {
                return this.HeroDefinition.moduleAnimationSet;
            } else {
                return this.HeroDefinition.defaultAnimationSet;
            }
        }
    }

    private List<string> _attackParticleStrings;
    public List<string> AttackParticleStrings
    {
        get {
            if(_attackParticleStrings == null)
            {
                _attackParticleStrings = new List<string>();
                // Paths are built from AnimationSet: a set "X" with 2 attacks gives "X/Attack0"
                // and "X/Attack1".
                for(int i = 0; i < AttackAnimationCount; ++ i)
                {
                    _attackParticleStrings.Add(string.Format("{0}/Attack{1}", AnimationSet, i));
                }
            }

            return _attackParticleStrings;
        }
    }

    private string _ultraIntroParticleString;
    public string UltraIntroParticleString
    {
        get {
            if(_ultraIntroParticleString == null)
            {
                // Cached after first use. UpgradeModule clears it, because it depends on
                // AnimationSet.
                _ultraIntroParticleString = string.Format("{0}/AttackUltraIntro", AnimationSet);
            }

            return _ultraIntroParticleString;
        }
    }

    private string _ultraParticleString;
    public string UltraParticleString
    {
        get {
            if(_ultraParticleString == null)
            {
                _ultraParticleString = string.Format("{0}/AttackUltra", AnimationSet);
            }

            return _ultraParticleString;
        }
    }

    private string _idleAnimation;
    public string IdleAnimation
    {
        get {
            if(_idleAnimation == null)
            {
                _idleAnimation = string.Format("{0}/Idle", AnimationSet);
            }

            return _idleAnimation;
        }
    }

    public bool ModuleActiveAbilityAvailable
    {
        get {
            // Available once either value read at the current module level is positive.
            return ModuleActiveAbilityDuration > 0 || ModuleActiveAbilityMagnitude > 0;
        }
    }

    public bool ModulePassiveAbilityAvailable
    {
        get {
            return ModulePassiveAbilityDuration > 0 || ModulePassiveAbilityMagnitude > 0;
        }
    }

    public float ModuleAbilityCooldownPercent
    {
        get {
            // Clamped to 0 to 1: a cooldown of 3 with a recharge of 12 gives 0.25.
            return Mathf.Clamp(moduleAbilityCooldown / (float)this.HeroDefinition.moduleActiveAbilityRecharge, 0, 1);
        }
    }
	
	public void ApplyArmorStats(PlayerValueArray playerValueArray)
	{
        // At armor level 0 the array is left as it is, so entries set earlier under this source
        // stay until UnapplyArmorStats removes them.
        if(armorLevel <= 0) return;

        playerValueArray.SetAdder(PlayerStat.MaxArmor, ArmorArmorAdder, armorSource);

		// Each custom stat is skipped when its type is None. Otherwise it is set as a multiplier
		// or an adder, according to the definition's flag.
		if (HeroDefinition.armorCustomStat1Type != PlayerStat.None)
		{
			if (HeroDefinition.armorCustomStat1IsMultiplier)
			{
				playerValueArray.SetMultiplier(HeroDefinition.armorCustomStat1Type, ArmorCustomStat1Value, armorSource);
			}
			else
			{
				playerValueArray.SetAdder(HeroDefinition.armorCustomStat1Type, ArmorCustomStat1Value, armorSource);
			}
		}

		if (HeroDefinition.armorCustomStat2Type != PlayerStat.None)
		{
			if (HeroDefinition.armorCustomStat2IsMultiplier)
			{
				playerValueArray.SetMultiplier(HeroDefinition.armorCustomStat2Type, ArmorCustomStat2Value, armorSource);
			}
			else
			{
				playerValueArray.SetAdder(HeroDefinition.armorCustomStat2Type, ArmorCustomStat2Value, armorSource);
			}
		}
	}
	
	public void UnapplyArmorStats(PlayerValueArray playerValueArray)
	{
		playerValueArray.UnsetSource(armorSource);
	}
	
	public void ApplyModuleStats(PlayerValueArray playerValueArray)
	{
        // Only Strength gets a module bonus, and only from module level 1 upward.
        if(moduleLevel <= 0) return;

        playerValueArray.SetAdder(PlayerStat.Strength, ModuleStrengthAdder, moduleSource);
	}

    public void UnapplyModuleStats(PlayerValueArray playerValueArray)
    {
        playerValueArray.UnsetSource(moduleSource);
    }

    public string ModuleActiveAbilityDescription {
        get {
            // Fixed English text, not localized, shown until the ability's values at this module
            // level turn positive.
            if(!ModuleActiveAbilityAvailable) return "Inactive. Level too low.";
            return HeroDefinition.ModuleActiveAbilityDescriptionDefinition.FormatAbilityDescription(
                ModuleActiveAbilityMagnitude, ModuleActiveAbilityDuration
            );
        }
    }

    public string ModulePassiveAbilityDescription {
        get {
            if(!ModulePassiveAbilityAvailable) return "Inactive. Level too low.";
            return HeroDefinition.ModulePassiveAbilityDescriptionDefinition.FormatAbilityDescription(
                ModulePassiveAbilityMagnitude, ModulePassiveAbilityDuration
            );
        }
    }

    public string ModuleActiveAbilityShortDescription {
        get {
            // Short form used in StatFormattedValues, with the lock text in rich-text color
            // markup.
            if(!ModuleActiveAbilityAvailable) return "<color=#FF1111>Locked</color>";
            return HeroDefinition.ModuleActiveAbilityDescriptionDefinition.FormatAbilityShortDescription(
                ModuleActiveAbilityMagnitude, ModuleActiveAbilityDuration
            );
        }
    }

    public string ModulePassiveAbilityShortDescription {
        get {
            if(!ModulePassiveAbilityAvailable) return "<color=#FF1111>Locked</color>";
            return HeroDefinition.ModulePassiveAbilityDescriptionDefinition.FormatAbilityShortDescription(
                ModulePassiveAbilityMagnitude, ModulePassiveAbilityDuration
            );
        }
    }

    public string ModuleActiveAbilityShortDescriptionWithLevel {
        get {
            if(!ModuleActiveAbilityAvailable)
            {
                // find known description
                HeroProgress copy = this.Copy;
                // Raises the copy's module level until the ability turns on or no further upgrade
                // exists, so the result names the first module level that unlocks it, or the last
                // level if none does. This instance is never changed.
                while(!copy.ModuleActiveAbilityAvailable && copy.NextModuleUpgrade != null)
                {
                    copy.moduleLevel ++;
                }

                return string.Format(
                    "<color=#FF1111>{0}</color>",
                    copy.ModuleLevelFormattedValueShort
                );
            } else {
                return ModuleActiveAbilityShortDescription;
            }
        }
    }

    public string ModulePassiveAbilityShortDescriptionWithLevel {
        get {
            if(!ModulePassiveAbilityAvailable)
            {
                // find known description
                HeroProgress copy = this.Copy;
                while(!copy.ModulePassiveAbilityAvailable && copy.NextModuleUpgrade != null)
                {
                    copy.moduleLevel ++;
                }

                return string.Format(
                    "<color=#FF1111>{0}</color>",
                    copy.ModuleLevelFormattedValueShort
                );
            } else {
                return ModulePassiveAbilityShortDescription;
            }
        }
    }

    public string ModuleActiveAbilityDisplayNameWithQuestionMarks {
        get {
            // Keeps the ability's name hidden until the ability is available.
            if(!ModuleActiveAbilityAvailable) return "???";
            return HeroDefinition.ModuleActiveAbilityDescriptionDefinition.displayName;
        }
    }

    public string ModulePassiveAbilityDisplayNameWithQuestionMarks {
        get {
            if(!ModulePassiveAbilityAvailable) return "???";
            return HeroDefinition.ModulePassiveAbilityDescriptionDefinition.displayName;
        }
    }
}
