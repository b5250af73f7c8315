/// <summary>
/// The badge shown for a standing, keyed in MetaData by the lowest rank that earns it.
/// </summary>
public class LeaderboardBadgeDefinition
{
    public string displayName;
    public string iconName;
}
