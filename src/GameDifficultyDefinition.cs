using UnityEngine;

/// <summary>
/// A game difficulty, keyed by id in MetaData, easiest first. Its multipliers scale every enemy
/// that enters play, experienceMultiplier scales the experience earned, and nodeColor tints the
/// map's level nodes.
/// </summary>
public class GameDifficultyDefinition
{
    public int id;
    public string displayName;
    public Color nodeColor = Color.white;
    public float maxHealthMultiplier = 1f;
    public float moveSpeedMultiplier = 1f;
    public float strengthMultiplier = 1f;
    public float windDownMultiplier = 1f;
    public float windUpMultiplier = 1f;
    public float experienceMultiplier = 1f;
}
