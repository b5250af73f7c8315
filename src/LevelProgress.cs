/*
 * Tracks a player's results for one level, keeping one LevelDifficultyProgress per difficulty id.
 * Update creates an entry the first time a difficulty is played and passes the result to it. The
 * query methods read those entries and treat a difficulty with no entry as zero stars and zero
 * tries. Mastery means reaching MaxStars. The all and any checks loop over every difficulty
 * defined in MetaData.Instance, not only the ones that have been played.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelProgress
{
    /// <summary>
    /// Star count at which a difficulty counts as mastered. It is static and mutable, so changing
    /// it affects every LevelProgress at once.
    /// </summary>
    public static int MaxStars = 3;

    /// <summary>
    /// Keyed by difficulty definition id. An entry appears only after Update has run for that id.
    /// </summary>
    public Dictionary<int, LevelDifficultyProgress> difficulties = new Dictionary<int, LevelDifficultyProgress>();

    public bool Completed
    {
        get
        {
            // A level whose entries all hold zero stars is not completed, even though it has been
            // played.
            return CompletedStarCount > 0;
        }
    }

    public int CompletedStarCount
    {
        get
        {
            // Sums stars over all played difficulties. For example, 3 on one difficulty and 2 on
            // another gives 5, so the total can exceed MaxStars.
            int result = 0;
            foreach (LevelDifficultyProgress levelDifficultyProgress in difficulties.Values)
            {
                result += levelDifficultyProgress.stars;
            }
            return result;
        }
    }

    public void Update(int gameDifficultyDefinitionId, int starCount, double time, int subwave, int score)
    {
        LevelDifficultyProgress progress = difficulties.ValueForKey(gameDifficultyDefinitionId);
        if (progress == null)
        {
            progress = new LevelDifficultyProgress();
            difficulties.Add(gameDifficultyDefinitionId, progress);
        }
        // How the new result combines with earlier results for this difficulty is decided by
        // LevelDifficultyProgress.Update.
        progress.Update(starCount, time, subwave, score);
    }

    public bool MasteredAllDifficulties()
    {
        // Returns true when no difficulties are defined, because the loop body never runs.
        foreach (KeyValuePair<int, GameDifficultyDefinition> pair in MetaData.Instance.gameDifficultyDefinitions)
        {
            if (!Mastered(pair.Key))
            {
                return false;
            }
        }
        return true;
    }

    public bool MasteredAnyDifficulty()
    {
        // Returns false when no difficulties are defined.
        foreach (KeyValuePair<int, GameDifficultyDefinition> pair in MetaData.Instance.gameDifficultyDefinitions)
        {
            if (Mastered(pair.Key))
            {
                return true;
            }
        }
        return false;
    }

    public bool Mastered(int gameDifficultyDefinitionId)
    {
        LevelDifficultyProgress levelDifficultyProgress = difficulties.ValueForKey(gameDifficultyDefinitionId);
        // A difficulty that was never played is not mastered. With MaxStars at 3, a difficulty
        // with 3 or more stars is mastered.
        return levelDifficultyProgress != null && levelDifficultyProgress.stars >= MaxStars;
    }

    public bool Mastered(GameDifficultyDefinition gameDifficultyDefinition)
    {
        if (gameDifficultyDefinition == null)
        {
            return false;
        }
        return Mastered(gameDifficultyDefinition.id);
    }

    public int StarCount(int gameDifficultyDefinitionId)
    {
        LevelDifficultyProgress levelDifficultyProgress = difficulties.ValueForKey(gameDifficultyDefinitionId);
        if (levelDifficultyProgress == null)
        {
            return 0;
        }
        return levelDifficultyProgress.stars;
    }

    public int StarCount(GameDifficultyDefinition gameDifficultyDefinition)
    {
        if (gameDifficultyDefinition == null)
        {
            return 0;
        }
        return StarCount(gameDifficultyDefinition.id);
    }

    public int TriesCount(int gameDifficultyDefinitionId)
    {
        // Unplayed difficulties report 0 tries.
        LevelDifficultyProgress levelDifficultyProgress = difficulties.ValueForKey(gameDifficultyDefinitionId);
        if (levelDifficultyProgress == null)
        {
            return 0;
        }
        return levelDifficultyProgress.attempts;
    }

    public int Attempts
    {
        get
        {
            // Total attempts summed across every played difficulty.
            int result = 0;
            foreach (LevelDifficultyProgress levelDifficultyProgress in difficulties.Values)
            {
                result += levelDifficultyProgress.attempts;
            }
            return result;
        }
    }
}
