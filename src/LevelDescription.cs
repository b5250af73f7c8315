using System.Collections.Generic;

/// <summary>
/// A level's goals in words: each goal the level sets gives one localized line. The level info
/// dialog lists them one per line; the in-game banner runs them together.
/// </summary>
public class LevelDescription
{
    public string dialogDescription;

    public string inGameDescription;

    public LevelDescription(LevelDefinition levelDefinition)
    {
        List<string> goals = new List<string>();
        if (levelDefinition.Endless)
        {
            goals.Add(StringUtility.Localize("_level_goal_endless"));
        }
        if (levelDefinition.HasDistanceGoal)
        {
            goals.Add(StringUtility.Localize("_level_goal_distance"));
        }
        if (levelDefinition.HasKillGoal)
        {
            goals.Add(StringUtility.Localize("_level_goal_kill", levelDefinition.killGoal));
        }
        if (levelDefinition.HasComboGoal)
        {
            goals.Add(StringUtility.Localize("_level_goal_combo", levelDefinition.comboGoal));
        }
        if (levelDefinition.HasTossGoal)
        {
            goals.Add(StringUtility.Localize("_level_goal_toss", levelDefinition.tossGoal));
        }
        dialogDescription = string.Join("\n", goals);
        inGameDescription = string.Join(", ", goals);
    }
}
