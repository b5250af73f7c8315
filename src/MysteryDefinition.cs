/*
 * Describes a mystery offer: its display text and icons, its price and the items it can hold. The
 * price and item definitions are looked up by name in MetaData and cached in private fields on
 * first access.
 */
using System.Collections.Generic;

public class MysteryDefinition
{
    public string name;

    public string iconName;
    
    public string fallIconName;

    public string backgroundName;

    public string displayName;
    
    public string priceName;

    public string description1;
    
    public string description2;

    public bool special;

    public bool disabled;

    public List<string> items;

    private ItemPriceDefinition _priceDefinition;

    private List<ItemDefinition> _itemDefinitions;

    public ItemPriceDefinition PriceDefinition
    {
        get
        {
            // Resolves priceName against MetaData's item price table, using _priceDefinition as
            // the cache.
            return MetaData.Instance.itemPriceDefinitions.CachedValueForKey(ref _priceDefinition, priceName);
        }
    }

    public List<ItemDefinition> ItemDefinitions
    {
        get
        {
            // Resolves each name in items against MetaData's item table, using _itemDefinitions as
            // the cache.
            return MetaData.Instance.itemDefinitions.CachedValuesForKeys(ref _itemDefinitions, items);
        }
    }
}
