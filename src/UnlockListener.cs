/*
 * Detects what became unlocked between scene loads. It snapshots which regions, which levels per
 * region and difficulty, and which star-locked difficulties per region are still locked. On each
 * PreLevelLoad it adds any of those that are now unlocked to the public RecentlyUnlocked
 * collections, then takes a fresh snapshot. The recent collections are only added to here, so
 * unlocks pile up across loads until the map clears them through the Clear methods. The
 * constructor subscribes to SceneController.PreLevelLoad, and the finalizer unsubscribes.
 */
using System.Collections.Generic;

public class UnlockListener
{
    /// <summary>
    /// Regions locked at the last snapshot, compared against their current state on the next
    /// PreLevelLoad.
    /// </summary>
    HashSet<RegionDefinition> lockedRegionDefinitions = new HashSet<RegionDefinition>();
    /// <summary>
    /// Maps each region to each difficulty to the levels locked at that difficulty as of the last
    /// snapshot.
    /// </summary>
    Dictionary<RegionDefinition, Dictionary<GameDifficultyDefinition, HashSet<LevelDefinition>>> lockedLevelDefinitions = new Dictionary<RegionDefinition, Dictionary<GameDifficultyDefinition, HashSet<LevelDefinition>>>();
    /// <summary>
    /// Only difficulties with a star lock above zero are tracked, so a difficulty locked some other
    /// way is never reported as unlocked.
    /// </summary>
    Dictionary<RegionDefinition, HashSet<GameDifficultyDefinition>> lockedGameDifficultyDefinitions = new Dictionary<RegionDefinition, HashSet<GameDifficultyDefinition>>();

    public HashSet<RegionDefinition> RecentlyUnlockedRegionDefinitions { get; private set; }
    public Dictionary<RegionDefinition, Dictionary<GameDifficultyDefinition, HashSet<LevelDefinition>>> RecentlyUnlockedLevelDefinitions { get; private set; }
    public Dictionary<RegionDefinition, HashSet<GameDifficultyDefinition>> RecentlyUnlockedGameDifficultyDefinitions { get; private set; }

    public UnlockListener()
    {
        // The recent collections must exist before SetUpLocks runs, because it adds empty
        // per-region and per-difficulty entries to them.
        RecentlyUnlockedRegionDefinitions = new HashSet<RegionDefinition>();
        RecentlyUnlockedLevelDefinitions = new Dictionary<RegionDefinition, Dictionary<GameDifficultyDefinition, HashSet<LevelDefinition>>>();
        RecentlyUnlockedGameDifficultyDefinitions = new Dictionary<RegionDefinition, HashSet<GameDifficultyDefinition>>();

        SetUpLocks();
        Register();
    }

    void SetUpLocks()
    {
        lockedRegionDefinitions.Clear();
        foreach (var regionDefinition in MetaData.Instance.regionDefinitions.Values)
        {
            if (!regionDefinition.Unlocked)
            {
                lockedRegionDefinitions.Add(regionDefinition);
            }
        }

        lockedLevelDefinitions.Clear();
        foreach (var regionDefinition in MetaData.Instance.regionDefinitions.Values)
        {
            //add regionDefinition because of crazy bugs caused by modifying the collections as you enumerate over them
            if (!lockedLevelDefinitions.ContainsKey(regionDefinition))
            {
                // Every region and difficulty pair gets an entry in both maps before any
                // enumeration, so OnPreLevelLoad and ClearLevelUnlocksForRegion can index them
                // directly.
                lockedLevelDefinitions.SetValueForKey(regionDefinition, new Dictionary<GameDifficultyDefinition, HashSet<LevelDefinition>>());
            }
            if (!RecentlyUnlockedLevelDefinitions.ContainsKey(regionDefinition))
            {
                RecentlyUnlockedLevelDefinitions.SetValueForKey(regionDefinition, new Dictionary<GameDifficultyDefinition, HashSet<LevelDefinition>>());
            }

            foreach (var gameDifficultyDefinition in MetaData.Instance.gameDifficultyDefinitions.Values)
            {
                //add gameDifficultyDefinition because of crazy bugs caused by modifying the collections as you enumerate over them
                if (!lockedLevelDefinitions[regionDefinition].ContainsKey(gameDifficultyDefinition))
                {
                    lockedLevelDefinitions[regionDefinition].SetValueForKey(gameDifficultyDefinition, new HashSet<LevelDefinition>());
                }
                if (!RecentlyUnlockedLevelDefinitions[regionDefinition].ContainsKey(gameDifficultyDefinition))
                {
                    RecentlyUnlockedLevelDefinitions[regionDefinition].SetValueForKey(gameDifficultyDefinition, new HashSet<LevelDefinition>());
                }

                // A region without level definitions still keeps its empty entries.
                if (regionDefinition.LevelDefinitions == null)
                {
                    continue;
                }
                foreach (var levelDefinition in regionDefinition.LevelDefinitions.Values)
                {
                    // Only levels locked right now are recorded, so a level already unlocked is
                    // never reported as newly unlocked.
                    if (!levelDefinition.UnlockedForGameDifficulty(gameDifficultyDefinition))
                    {
                        lockedLevelDefinitions[regionDefinition][gameDifficultyDefinition].Add(levelDefinition);
                    }
                }
            }
        }

        lockedGameDifficultyDefinitions.Clear();
        foreach (var regionDefinition in MetaData.Instance.regionDefinitions.Values)
        {
            if (!lockedGameDifficultyDefinitions.ContainsKey(regionDefinition))
            {
                lockedGameDifficultyDefinitions.SetValueForKey(regionDefinition, new HashSet<GameDifficultyDefinition>());
            }
            if (!RecentlyUnlockedGameDifficultyDefinitions.ContainsKey(regionDefinition))
            {
                RecentlyUnlockedGameDifficultyDefinitions.SetValueForKey(regionDefinition, new HashSet<GameDifficultyDefinition>());
            }

            foreach (var gameDifficultyDefinition in MetaData.Instance.gameDifficultyDefinitions.Values)
            {
                if (!regionDefinition.UnlockedDifficulty(gameDifficultyDefinition) && regionDefinition.StarLock(gameDifficultyDefinition) > 0)
                {
                    lockedGameDifficultyDefinitions[regionDefinition].Add(gameDifficultyDefinition);
                }
            }
        }
    }

    ~UnlockListener()
    {
        Unregister();
    }

    void Register()
    {
        // Removing the handler first keeps a repeated Register from adding it twice.
        Unregister();
        MonoBehaviorSingleton<SceneController>.Instance.PreLevelLoad += OnPreLevelLoad;
    }

    void Unregister()
    {
        MonoBehaviorSingleton<SceneController>.Instance.PreLevelLoad -= OnPreLevelLoad;
    }

    public void ClearRegionUnlocks()
    {
        RecentlyUnlockedRegionDefinitions.Clear();
    }

    /// <summary>
    /// Empties each difficulty's set for the region but keeps the sets, so later indexing still
    /// works. The Dictionary indexer needs the region's entry, which SetUpLocks adds for every
    /// region.
    /// </summary>
    public void ClearLevelUnlocksForRegion(RegionDefinition regionDefinition)
    {
        foreach (var levelDefinitions in RecentlyUnlockedLevelDefinitions[regionDefinition].Values)
        {
            levelDefinitions.Clear();
        }
    }

    public void ClearDifficultyUnlocksForRegion(RegionDefinition regionDefinition)
    {
        // Clears the result of ValueForKey directly, so the region is expected to have an entry.
        RecentlyUnlockedGameDifficultyDefinitions.ValueForKey(regionDefinition).Clear();
    }

    /// <summary>
    /// Compares the last snapshot with the current state: every item that was locked then and is
    /// unlocked now joins the recent sets. SetUpLocks then takes a new snapshot, so the same unlock
    /// is not reported again. For example, a level locked at difficulty D last time and open now is
    /// added once to RecentlyUnlockedLevelDefinitions[region][D].
    /// </summary>
    void OnPreLevelLoad()
    {
        foreach (var regionDefinition in lockedRegionDefinitions)
        {
            if (regionDefinition.Unlocked)
            {
                RecentlyUnlockedRegionDefinitions.Add(regionDefinition);
            }
        }

        foreach (var regionDefinition in MetaData.Instance.regionDefinitions.Values)
        {
            // Skips regions that have no entry in the last snapshot.
            if (!lockedLevelDefinitions.ContainsKey(regionDefinition))
            {
                continue;
            }

            foreach (var gameDifficultyDefinition in MetaData.Instance.gameDifficultyDefinitions.Values)
            {
                if (!lockedLevelDefinitions[regionDefinition].ContainsKey(gameDifficultyDefinition))
                {
                    continue;
                }

                foreach (var levelDefinition in lockedLevelDefinitions[regionDefinition][gameDifficultyDefinition])
                {
                    if (levelDefinition.UnlockedForGameDifficulty(gameDifficultyDefinition))
                    {
                        RecentlyUnlockedLevelDefinitions[regionDefinition][gameDifficultyDefinition].Add(levelDefinition);
                    }
                }
            }
        }

        foreach (var regionDefinition in MetaData.Instance.regionDefinitions.Values)
        {
            if (!lockedGameDifficultyDefinitions.ContainsKey(regionDefinition))
            {
                continue;
            }

            foreach (var gameDifficultyDefinition in lockedGameDifficultyDefinitions[regionDefinition])
            {
                if (regionDefinition.UnlockedDifficulty(gameDifficultyDefinition))
                {
                    RecentlyUnlockedGameDifficultyDefinitions[regionDefinition].Add(gameDifficultyDefinition);
                }
            }
        }

        // Must come after the comparisons; taking the snapshot first would leave nothing newly
        // unlocked to find.
        SetUpLocks();
    }

    /// <summary>
    /// True while any region unlock is waiting to be announced.
    /// </summary>
    public bool UnlockedRegions { get { return RecentlyUnlockedRegionDefinitions.Count > 0; } }
}
