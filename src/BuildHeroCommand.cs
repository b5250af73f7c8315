/// <summary>
/// Tells the server the player built the hero.
/// </summary>
public class BuildHeroCommand : RequestCommand
{
    public string heroName;
}
