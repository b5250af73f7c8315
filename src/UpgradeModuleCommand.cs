/// <summary>
/// Tells the server the hero's module went up one level.
/// </summary>
public class UpgradeModuleCommand : RequestCommand
{
    public string heroName;
}
