/// <summary>
/// Tells the server the hero's armor went up one level.
/// </summary>
public class UpgradeArmorCommand : RequestCommand
{
    public string heroName;
}
