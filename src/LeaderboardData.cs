using System.Collections.Generic;

/// <summary>
/// The player's leaderboard standings as the server last sent them, by board key. Keys name a
/// level at a difficulty, a region at a difficulty, or the whole world.
/// </summary>
public class LeaderboardData
{
    public Dictionary<string, int> ranks;

    public string WorldKey
    {
        get
        {
            return "world";
        }
    }

    public string LevelKey(LevelDefinition levelDefinition, GameDifficultyDefinition gameDifficultyDefinition)
    {
        return string.Format("level_{0}_{1}", levelDefinition.id, gameDifficultyDefinition.id);
    }

    public string RegionByDifficultyKey(RegionDefinition regionDefinition, GameDifficultyDefinition gameDifficultyDefinition)
    {
        return string.Format("region_{0}_{1}", regionDefinition.regionName, gameDifficultyDefinition.id);
    }

    /// <summary>
    /// The player's rank on that board, 1 for first; 0 when unranked or not loaded.
    /// </summary>
    public int Rank(string key)
    {
        return ranks.ValueForKey(key, 0);
    }
}
