/// <summary>
/// The bundle currently offered to the player and when the offer ends, in server seconds.
/// </summary>
public class BundleInfo
{
    public string bundleName;
    public double endTime;
}
