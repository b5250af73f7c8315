/*
 * Holds the player's saved settings and last selections. The region is stored by name and falls
 * back to the first level's region when the name is unknown. The last level per difficulty is
 * stored as a level id under the difficulty id and read back through MetaData, so an id that is no
 * longer defined yields null.
 */
using System.Collections.Generic;

public class Settings : CacheData<Settings>
{
    public bool soundEnabled;

    public bool musicEnabled;

    public bool localNotificationsEnabled;

    public Dictionary<int, string> lastSelectedLevels = new Dictionary<int, string>();

    public string lastLevelNumber;

    public int lastSelectedGameDifficultyId;

    public string language;

    public string lastSelectedRegionName;

    public RegionDefinition LastSelectedRegionDefinition()
    {
        RegionDefinition regionDefinition = MetaData.Instance.regionDefinitions.ValueForKey(lastSelectedRegionName);
        if (regionDefinition == null)
        {
            // Used when nothing is stored or the stored name no longer matches a region.
            regionDefinition = Session.FirstLevelDefinition.RegionDefinition;
        }
        return regionDefinition;
    }

    public void SetLastSelectedRegionDefinition(RegionDefinition regionDefinition)
    {
        // Passing null clears the stored region.
        lastSelectedRegionName = null;
        if (regionDefinition != null)
        {
            lastSelectedRegionName = regionDefinition.regionName;
        }
    }

    public LevelDefinition LastSelectedLevelDefinition(GameDifficultyDefinition gameDifficultyDefinition)
    {
        // Returns null when the map is missing or has no entry for this difficulty;
        // gameDifficultyDefinition must not be null.
        if (lastSelectedLevels == null || !lastSelectedLevels.ContainsKey(gameDifficultyDefinition.id))
        {
            return null;
        }
        return MetaData.Instance.levelDefinitions.ValueForKey(lastSelectedLevels[gameDifficultyDefinition.id]);
    }

    public void SetLastSelectedLevelDefinition(GameDifficultyDefinition gameDifficultyDefinition, LevelDefinition levelDefinition)
    {
        if (lastSelectedLevels == null)
        {
            // Recreated if null so the assignment below has a map to write to.
            lastSelectedLevels = new Dictionary<int, string>();
        }
        lastSelectedLevels.SetValueForKey(gameDifficultyDefinition.id, levelDefinition.id);
    }
}
