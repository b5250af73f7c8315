/*
 * Holds every loaded definition table as one cached data object, reached through Session. It also
 * builds lookup tables from those tables on demand. Each derived table (exchanges per item,
 * products per item, levels per region, heroes by priority, root quests) is built on first access
 * and then kept. Later edits to the source tables are therefore not reflected. DeriveData builds
 * only the exchange table ahead of time, and the products table also needs Biller to have loaded
 * its product list.
 */
using System;
using System.Collections.Generic;

public class MetaData : CacheData<MetaData>
{
    public Dictionary<Type, AbilityDescriptionDefinition> abilityDescriptionDefinitions;

    public Dictionary<string, AdDefinition> adDefinitions;

    public Dictionary<string, BundleDefinition> bundleDefinitions;

    public Dictionary<string, CollectibleDefinition> collectibleDefinitions;

    public Dictionary<int, ComboCalloutDefinition> comboCalloutDefinitions;

    public Constants constants;

    public Dictionary<string, DistressDefinition> distressDefinitions;

    public Dictionary<string, DropDefinition> dropDefinitions;

    public Dictionary<string, EnemyDefinition> enemyDefinitions;

    /// <summary>
    /// SortedList keeps difficulties ordered by id, so loops over it, such as the mastery checks in
    /// LevelProgress, run in ascending id order.
    /// </summary>
    public SortedList<int, GameDifficultyDefinition> gameDifficultyDefinitions;

    public Dictionary<int, EndlessDifficultyDefinition> endlessDifficultyDefinitions;

    public Dictionary<string, HeroDefinition> heroDefinitions;

    public Dictionary<string, ItemDefinition> itemDefinitions;

    public Dictionary<string, ItemPriceDefinition> itemPriceDefinitions;

    public Dictionary<int, LeaderboardBadgeDefinition> leaderboardBadgeDefinitions;

    public Dictionary<string, LeaderboardDescriptionDefinition> leaderboardDescriptionDefinitions;

    public Dictionary<string, LevelDefinition> levelDefinitions;

    public Dictionary<string, LocalizationLanguage> localizationLanguages;

    public LocalizationMap localizationMap;

    public Dictionary<string, List<MapBackgroundDefinition>> mapBackgroundDefinitions;

    public Dictionary<string, ProductDefinition> productDefinitions;

    public Dictionary<string, ProjectileDefinition> projectileDefinitions;

    public Dictionary<string, BallDefinition> ballDefinitions;

    public Dictionary<string, QuestDefinition> questDefinitions;

    public Dictionary<string, RegionDefinition> regionDefinitions;

    public Dictionary<string, SegmentDefinition> segmentDefinitions;

    public Dictionary<string, StoryBoardDefinition> storyBoardDefinitions;

    public Dictionary<string, TutorialDefinition> tutorialDefinitions;

    public Dictionary<int, WorldBackgroundDefinition> worldBackgroundDefinitions;

    public Dictionary<string, UITutorialDefinition> uiTutorialDefinitions;

    public Dictionary<int, LocalNotificationDefinition> localNotifications;

    public SortedList<int, UserLevel> userLevels;

    /// <summary>
    /// Each of these private tables stays null until its getter or derive method first fills it.
    /// </summary>
    private Dictionary<ItemDefinition, List<ItemPriceDefinition>> _itemPriceDefinitionExchanges;

    private Dictionary<ItemDefinition, List<ProductDefinition>> _productsForItem;

    private Dictionary<string, Dictionary<string, LevelDefinition>> _levelDefinitionsByRegion;

    private List<HeroDefinition> _sortedHeroDefinitions;

    private List<QuestDefinition> _rootQuestDefinitions;

    public static MetaData Instance
    {
        get
        {
            // Returns whatever MetaData the current Session holds, so replacing Session.metaData
            // switches every caller.
            return Session.metaData;
        }
    }

    public MetaData()
    {
    }

    public void DeriveData()
    {
        // Only the exchange table is built here; the other derived tables are still built on first
        // access.
        DeriveItemPriceDefinitionExchanges();
    }

    public ItemDefinition ItemDefinitionForName(string itemDefinitionName)
    {
        return itemDefinitions.ValueForKey(itemDefinitionName);
    }

    public ItemDefinition CachedItemDefinitionForName(ref ItemDefinition cachedItemDefinition, string itemDefinitionName)
    {
        // The caller's cache field is passed by reference so that repeated lookups can reuse an
        // already resolved definition.
        return itemDefinitions.CachedValueForKey(ref cachedItemDefinition, itemDefinitionName);
    }

    public Dictionary<ItemDefinition, List<ItemPriceDefinition>> ItemPriceDefinitionExchanges
    {
        get
        {
            if (_itemPriceDefinitionExchanges == null)
            {
                DeriveItemPriceDefinitionExchanges();
            }
            return _itemPriceDefinitionExchanges;
        }
    }

    private void DeriveItemPriceDefinitionExchanges()
    {
        // Each call builds a new table and replaces any earlier one.
        _itemPriceDefinitionExchanges = new Dictionary<ItemDefinition, List<ItemPriceDefinition>>();
        foreach (ItemPriceDefinition itemPriceDefinition in itemPriceDefinitions.Values)
        {
            // Only one-to-one price definitions are indexed, each under the single item it buys.
            if (!itemPriceDefinition.OneToOne)
            {
                continue;
            }
            // Price definitions whose purchased item name has no item definition are dropped.
            ItemDefinition itemDefinition = ItemDefinitionForName(itemPriceDefinition.purchase.AnyKey());
            if (itemDefinition == null)
            {
                continue;
            }
            if (!_itemPriceDefinitionExchanges.ContainsKey(itemDefinition))
            {
                _itemPriceDefinitionExchanges.Add(itemDefinition, new List<ItemPriceDefinition>());
            }
            _itemPriceDefinitionExchanges[itemDefinition].Add(itemPriceDefinition);
        }
        foreach (KeyValuePair<ItemDefinition, List<ItemPriceDefinition>> pair in _itemPriceDefinitionExchanges)
        {
            ItemDefinition itemDefinition = pair.Key;
            List<ItemPriceDefinition> value = pair.Value;
            // Sorts each list by how much of the item it buys, ascending, for example 10, 50, 100.
            // List.Sort is not stable, so the order of ties is not fixed.
            value.Sort(delegate(ItemPriceDefinition x, ItemPriceDefinition y)
            {
                return x.PurchaseCountForItemDefinition(itemDefinition).CompareTo(y.PurchaseCountForItemDefinition(itemDefinition));
            });
        }
    }

    public Dictionary<ItemDefinition, List<ProductDefinition>> ProductsForItem
    {
        get
        {
            if (_productsForItem == null)
            {
                DeriveProductsForItemDefinition();
            }
            return _productsForItem;
        }
    }

    private void DeriveProductsForItemDefinition()
    {
        // Until Biller has its product list, the table stays null and the getter returns null. A
        // later access tries again.
        if (Biller.Instance.billingProducts == null)
        {
            return;
        }
        _productsForItem = new Dictionary<ItemDefinition, List<ProductDefinition>>();
        foreach (ProductDefinition productDefinition in productDefinitions.Values)
        {
            // Only products the billing system reports and that grant exactly one kind of item are
            // kept.
            if (!Biller.Instance.billingProducts.ContainsKey(productDefinition.id))
            {
                continue;
            }
            if (!productDefinition.SinglePurchase)
            {
                continue;
            }
            ItemDefinition itemDefinition = ItemDefinitionForName(productDefinition.purchase.AnyKey());
            if (itemDefinition == null)
            {
                continue;
            }
            if (!_productsForItem.ContainsKey(itemDefinition))
            {
                _productsForItem.Add(itemDefinition, new List<ProductDefinition>());
            }
            _productsForItem[itemDefinition].Add(productDefinition);
        }
        foreach (KeyValuePair<ItemDefinition, List<ProductDefinition>> pair in _productsForItem)
        {
            ItemDefinition itemDefinition = pair.Key;
            List<ProductDefinition> value = pair.Value;
            // Sorted ascending by the quantity granted, as for the exchange lists.
            value.Sort(delegate(ProductDefinition x, ProductDefinition y)
            {
                return x.PurchaseCountForItemDefinition(itemDefinition).CompareTo(y.PurchaseCountForItemDefinition(itemDefinition));
            });
        }
    }

    public Dictionary<string, Dictionary<string, LevelDefinition>> LevelDefinitionsByRegion
    {
        get
        {
            if (_levelDefinitionsByRegion == null)
            {
                // Levels with no region and endless levels are left out. Within a region levels
                // are keyed by id, so a repeated id overwrites the earlier one.
                _levelDefinitionsByRegion = new Dictionary<string, Dictionary<string, LevelDefinition>>();
                foreach (LevelDefinition levelDefinition in levelDefinitions.Values)
                {
                    if (levelDefinition.regionName == null || levelDefinition.Endless)
                    {
                        continue;
                    }
                    if (!_levelDefinitionsByRegion.ContainsKey(levelDefinition.regionName))
                    {
                        _levelDefinitionsByRegion[levelDefinition.regionName] = new Dictionary<string, LevelDefinition>();
                    }
                    _levelDefinitionsByRegion[levelDefinition.regionName][levelDefinition.id] = levelDefinition;
                }
            }
            return _levelDefinitionsByRegion;
        }
    }

    public List<HeroDefinition> SortedHeroDefinitions
    {
        get
        {
            if (_sortedHeroDefinitions != null)
            {
                return _sortedHeroDefinitions;
            }
            // Reads heroDefinitions through Instance rather than this object, so it uses the
            // session's MetaData.
            _sortedHeroDefinitions = new List<HeroDefinition>(Instance.heroDefinitions.Values);
            _sortedHeroDefinitions.Sort(delegate(HeroDefinition element1, HeroDefinition element2)
            {
                // Negating the comparison sorts by descending displayPriority, so the highest
                // priority comes first.
                return -element1.displayPriority.CompareTo(element2.displayPriority);
            });
            return _sortedHeroDefinitions;
        }
    }

    public List<QuestDefinition> RootQuestDefinitions
    {
        get
        {
            if (_rootQuestDefinitions == null)
            {
                // Keeps quests whose Root flag is set, in the dictionary's enumeration order.
                _rootQuestDefinitions = new List<QuestDefinition>();
                foreach (KeyValuePair<string, QuestDefinition> keyValuePair in questDefinitions)
                {
                    if (keyValuePair.Value.Root)
                    {
                        _rootQuestDefinitions.Add(keyValuePair.Value);
                    }
                }
            }
            return _rootQuestDefinitions;
        }
    }

    private void AOT_CompilationHints()
    {
        // Look, we know what it's doing...it helps the AOT compiler out.
        new LocalizationMap();
        // Constructing each generic type makes ahead-of-time compilation emit code for it. A new
        // table type added to this class may need a matching line here.
        new Dictionary<string, AbilityDescriptionDefinition>();
        new Dictionary<string, AdDefinition>();
        new Dictionary<string, BundleDefinition>();
        new Dictionary<string, DistressDefinition>();
        new Dictionary<string, EnemyDefinition>();
        new SortedList<int, GameDifficultyDefinition>();
        new Dictionary<int, EndlessDifficultyDefinition>();
        new Dictionary<string, ItemDefinition>();
        new Dictionary<string, ItemPriceDefinition>();
        new Dictionary<string, HeroDefinition>();
        new Dictionary<string, ProductDefinition>();
        new Dictionary<int, LeaderboardBadgeDefinition>();
        new Dictionary<string, LeaderboardDescriptionDefinition>();
        new Dictionary<int, LevelDefinition>();
        new Dictionary<string, LocalizationLanguage>();
        new Dictionary<string, ProjectileDefinition>();
        new Dictionary<string, BallDefinition>();
        new Dictionary<string, QuestDefinition>();
        new Dictionary<string, RegionDefinition>();
        new Dictionary<int, SegmentDefinition>();
        new Dictionary<string, StoryBoardDefinition>();
        new Dictionary<int, WorldBackgroundDefinition>();
        new Dictionary<string, DropDefinition>();
        new Dictionary<string, TutorialDefinition>();
        new Dictionary<string, UITutorialDefinition>();
        new Dictionary<int, LocalNotificationDefinition>();
        new SortedList<int, UserLevel>();
        new Dictionary<string, List<MapBackgroundDefinition>>();
        new Dictionary<string, Dictionary<string, LevelDefinition>>();
        new Dictionary<string, CollectibleDefinition>();
    }
}
