/// <summary>
/// Energy values from MetaData: the most energy a player holds and the seconds one unit takes to
/// recharge.
/// </summary>
public class EnergyConstants
{
    public int maxEnergy;

    public float energyRechargeDuration;

    public static EnergyConstants Instance
    {
        get
        {
            return Constants.Instance.energyConstants;
        }
    }
}
