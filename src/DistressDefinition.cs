/// <summary>
/// A distress call: a special encounter the server offers, played on the level named by levelId.
/// </summary>
public class DistressDefinition
{
    public string name;
    public string displayName;
    public string levelId;
}
