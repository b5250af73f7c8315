/// <summary>
/// Tunable values shipped in MetaData ("constants"); each group is read through its own class's
/// Instance, e.g. EnergyConstants.Instance reads Constants.Instance.energyConstants.
/// </summary>
public class Constants
{
    public BalanceConstants timeScaleBalanceConstants;

    public CurrencyConstants currencyConstants;

    public EnemyConstants enemyConstants;

    public EnergyConstants energyConstants;

    public MapConstants mapConstants;

    public static Constants Instance
    {
        get
        {
            return MetaData.Instance.constants;
        }
    }
}
