/// <summary>
/// Tells the server the player watched the ad and got its rewards, and where in the game (category).
/// </summary>
public class WatchAdCommand : RequestCommand
{
    public string adId;

    public string category;
}
