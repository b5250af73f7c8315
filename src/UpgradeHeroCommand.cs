/// <summary>
/// Tells the server the hero evolved one step.
/// </summary>
public class UpgradeHeroCommand : RequestCommand
{
    public string heroName;
}
