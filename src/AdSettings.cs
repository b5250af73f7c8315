/// <summary>
/// The rewarded ad the server currently offers and whether it can still be watched.
/// </summary>
public class AdSettings
{
    public string adId;
    public bool available;
}
