/// <summary>
/// The daily free mystery: what it gives and when it can next be collected, in server seconds.
/// </summary>
public class DailyMysteryInfo
{
    public double nextDailyMysteryTime;
    public MysteryDefinition mystery;

    public bool Available
    {
        get
        {
            return Utility.ClientServerSkewedSecondsSince1970() >= nextDailyMysteryTime;
        }
    }
}
