/*
 * Defines one level segment: its speed, its goals, its enemy limits, and separate left and right
 * spawn sequences with delays. A goal counts as present only when its value is positive.
 * EnemyDefinitions builds, once, the set of every enemy named in either sequence, looked up
 * through MetaData.
 */
using System.Collections.Generic;

public class SegmentDefinition
{
    public string id;

    public float speedModifier;

    public float leftSpeedMultiplier;

    public float rightSpeedMultiplier;

    public float distanceGoal;

    public float tossGoal;

    public int comboGoal;

    public int killGoal;

    public List<string> killGoalEnemyNames;

    public bool blocksProgression;

    public int maxEnemiesOnLeft;

    public int maxEnemiesOnRight;

    public int maxEnemies;

    public float spawnSkippedDelay;

    /// <summary>
    /// Each step maps enemy names to float values. Only the names are used in this file, to collect
    /// enemy definitions.
    /// </summary>
    public List<Dictionary<string, float>> rightEnemySequence;

    public List<Dictionary<string, float>> leftEnemySequence;

    public List<float> rightDelaySequence;

    public List<float> leftDelaySequence;

    public int rightRepeatStart;

    public int leftRepeatStart;

    public int rightMaxEnemyNull;

    public int leftMaxEnemyNull;

    private HashSet<EnemyDefinition> _enemyDefinitions;

    public bool HasKillGoal
    {
        get
        {
            return killGoal > 0;
        }
    }

    public bool HasDistanceGoal
    {
        get
        {
            return distanceGoal > 0f;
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

    /*
     * AOT compilation hints
    */
    private void AOT_CompilationHints()
    {
        new List<Dictionary<string, float>>();
        new List<float>();
        new List<string>();
    }

    public HashSet<EnemyDefinition> EnemyDefinitions
    {
        get
        {
            if (_enemyDefinitions == null)
            {
                // Filled from the left sequence and then the right. It is a set, so an enemy named
                // in both appears once. Both sequences must be non-null, because
                // LoadEnemyDefinitions enumerates them directly.
                _enemyDefinitions = new HashSet<EnemyDefinition>();
                LoadEnemyDefinitions(leftEnemySequence);
                LoadEnemyDefinitions(rightEnemySequence);
            }
            return _enemyDefinitions;
        }
    }

    private void LoadEnemyDefinitions(List<Dictionary<string, float>> sequence)
    {
        foreach (Dictionary<string, float> enemyWeights in sequence)
        {
            foreach (string enemyName in enemyWeights.Keys)
            {
                // Names with no enemy definition are skipped.
                EnemyDefinition enemyDefinition = MetaData.Instance.enemyDefinitions.ValueForKey(enemyName);
                if (enemyDefinition != null)
                {
                    _enemyDefinitions.Add(enemyDefinition);
                }
            }
        }
    }
}
