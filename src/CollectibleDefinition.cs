using System.Collections.Generic;

/// <summary>
/// A collectible set, keyed in MetaData by the item it collects. Holding amount of that item
/// completes the set, which gives the hero its stat bonus in every battle.
/// </summary>
public class CollectibleDefinition
{
    public string displayName;
    public int amount;
    public PlayerStat stat;
    public float value;
    public bool isMultiplier;

    public int AmountNeeded
    {
        get
        {
            return amount;
        }
    }

    /// <summary>
    /// Sets each completed set's bonus on the player's stats, with the set as its source.
    /// </summary>
    public static void ApplyAll(PlayerValueArray playerValueArray)
    {
        foreach (KeyValuePair<string, CollectibleDefinition> pair in MetaData.Instance.collectibleDefinitions)
        {
            CollectibleDefinition collectibleDefinition = pair.Value;
            ItemDefinition itemDefinition = MetaData.Instance.ItemDefinitionForName(pair.Key);
            if (itemDefinition == null || itemDefinition.Count < collectibleDefinition.AmountNeeded)
            {
                continue;
            }
            if (collectibleDefinition.isMultiplier)
            {
                playerValueArray.SetMultiplier(collectibleDefinition.stat, collectibleDefinition.value, collectibleDefinition);
            }
            else
            {
                playerValueArray.SetAdder(collectibleDefinition.stat, collectibleDefinition.value, collectibleDefinition);
            }
        }
    }
}
