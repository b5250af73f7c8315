using UnityEngine;

/// <summary>
/// One item a drop table can give: the chance per roll and the count range, both ends included.
/// </summary>
public class DropDetail
{
    public string itemName;
    public float chance;
    public int minCount = 1;
    public int maxCount = 1;

    private ItemDefinition _itemDefinition;

    public ItemDefinition ItemDefinition
    {
        get
        {
            return MetaData.Instance.CachedItemDefinitionForName(ref _itemDefinition, itemName);
        }
    }

    /// <summary>
    /// The count dropped this time; 0 when the chance misses.
    /// </summary>
    public int Roll()
    {
        if (Random.value >= chance)
        {
            return 0;
        }
        return Random.Range(minCount, maxCount + 1);
    }
}
