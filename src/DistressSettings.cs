/// <summary>
/// The distress call the server has offered the player and when it expires, in server seconds.
/// </summary>
public class DistressSettings
{
    public string distressName;
    public double expireTime;
}
