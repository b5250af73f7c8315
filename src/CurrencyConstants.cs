/// <summary>
/// Currency values from MetaData: the energy item, the item and amount granted on a level up, and
/// the ad zone that rewarded ads play from.
/// </summary>
public class CurrencyConstants
{
    public string energyItemName;

    public string levelUpItemName;

    public int levelUpItemAmount;

    public string adZoneId;

    public static CurrencyConstants Instance
    {
        get
        {
            return Constants.Instance.currencyConstants;
        }
    }

    public ItemDefinition EnergyItemDefinition
    {
        get
        {
            return MetaData.Instance.ItemDefinitionForName(energyItemName);
        }
    }

    public ItemDefinition LevelUpItemDefinition
    {
        get
        {
            return MetaData.Instance.ItemDefinitionForName(levelUpItemName);
        }
    }
}
