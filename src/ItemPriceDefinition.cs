/*
 * Describes one priced item: purchase and cost map item definition names to counts, and the
 * members turn those names into ItemDefinition lookups through MetaData. The Single and OneToOne
 * checks show whether each side holds exactly one entry, which is when the Any accessors pick a
 * well-defined item.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemPriceDefinition {
    public string id;

    public Dictionary<string, int> purchase;
    public Dictionary<string, int> cost;

    public string displayName;
    public string iconName;

    public int CostCountForItemDefinition(ItemDefinition itemDefinition)
    {
        // Returns 0 when there is no cost map; otherwise the lookup is given 0 as its default for
        // an absent name.
        if(cost == null) return 0;

        return cost.ValueForKey(itemDefinition.name, 0);
    }

    public int PurchaseCountForItemDefinition(ItemDefinition itemDefinition)
    {
        if(purchase == null) return 0;

        return purchase.ValueForKey(itemDefinition.name, 0);
    }

    public int AnyCostCount
    {
        get {
            return CostCountForItemDefinition(AnyCostItemDefinition);
        }
    }

    public int AnyPurchaseCount
    {
        get {
            return PurchaseCountForItemDefinition(AnyPurchaseItemDefinition);
        }
    }

    public ItemDefinition AnyCostItemDefinition
    {
        get {
            if(cost == null) return null;
            // With more than one cost entry, AnyKey decides which item is returned.
            return MetaData.Instance.ItemDefinitionForName(cost.AnyKey());
        }
    }
    
    public ItemDefinition HeroComponentItemDefinition
    {
        get {
 
            if(cost == null) return null;
            // Returns the first cost entry whose item is marked heroComponent. When several
            // qualify, the result depends on dictionary enumeration order.
            foreach(string key in cost.Keys)
            {
                ItemDefinition itemDefinition = MetaData.Instance.ItemDefinitionForName(key);
                if(itemDefinition != null && itemDefinition.heroComponent)
                {
                    return itemDefinition;
                }
            }

            return null;
        }
    }

    public ItemDefinition AnyPurchaseItemDefinition
    {
        get {
            if(purchase == null) return null;
            return MetaData.Instance.ItemDefinitionForName(purchase.AnyKey());
        }
    }

    public bool OneToOne
    {
        get {
            // True only when purchase and cost each have exactly one entry; a null map fails the
            // check.
            return SinglePurchase && SingleCost;
        }
    }

    public bool SinglePurchase
    {
        get {
            return purchase != null && purchase.Count == 1;
        }
    }
    public bool SingleCost
    {
        get {
            return cost != null && cost.Count == 1;
        }
    }

    private void AOT_CompilationHints()
    {
        new Dictionary<string, int>();
    }
}
