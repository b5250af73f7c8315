using System.Collections.Generic;

/// <summary>
/// Request sent when a battle ends: the level and difficulty played, whether it was won, the
/// result recorded for a win (stars, time, subwave, score) and what the battle gained (the
/// hero's experience and the items collected).
/// </summary>
public class BattleResultCommand : RequestCommand
{
    public string levelId;
    public int gameDifficultyId;
    public bool won;
    public int stars;
    public double time;
    public int subwave;
    public int score;
    public string heroName;
    public int experience;
    public Dictionary<string, int> rewardCounts;
}
