/// <summary>
/// Title and explanation of a kind of leaderboard (level, region or world), keyed by kind.
/// </summary>
public class LeaderboardDescriptionDefinition
{
    public string displayName;
    public string description;
}
