/// <summary>
/// Tells the server which hero the player now plays.
/// </summary>
public class SyncCurrentHeroCommand : RequestCommand
{
    public string hero;
}
