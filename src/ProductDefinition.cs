/*
 * Describes a store product, its prices and what it grants, and applies a purchase to the user.
 * Purchase includes the bonus only while the user's history count for this id is zero. Provision
 * grants those items, adds to the spend totals and then increments the history, so the bonus comes
 * with the first purchase only.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProductDefinition
{    
    public string id;

    public PurchaseType type;

    public Dictionary<string, string> prices;

    public string displayName;

    public string iconName;

    public string description;

    public string flavorText;

    public string bonusFlavorText;

    public Dictionary<string, int> purchase;

    public Dictionary<string, int> purchaseBonus;

    public int PurchaseCountForItemDefinition(ItemDefinition itemDefinition)
    {
        // An item absent from purchase counts as zero.
        return purchase.ValueForKey(itemDefinition.name, 0);
    }

    public bool SinglePurchase
    {
        get
        {
            // True when the product grants exactly one kind of item; MetaData uses this to index
            // products per item.
            return purchase != null && purchase.Count == 1;
        }
    }

    public void Provision()
    {
        // Purchase is read before the history is incremented, so the first purchase still includes
        // the bonus.
        Utility.UpdateItemCounts(Purchase, true, "IAP");
        User.Instance.spendCount++;
        string price;
    	if (prices.TryGetValue("USD", out price))
    	{
        	// Only a USD price adds to spendAmount. It is parsed with the invariant culture, so
        	// "4.99" reads the same in every locale.
        	User.Instance.spendAmount += decimal.Parse(price, System.Globalization.CultureInfo.InvariantCulture);
    	}
    	// The history key is this product's id.
    	User.Instance.ProductHistory[id] = PurchaseCount + 1;
    }
    
    public Dictionary<string, int> Purchase
    {
        get
        {
            if (purchaseBonus == null || !BonusOfferAvailable)
            {
                return purchase;
            }
            Dictionary<string, int> dictionary = new Dictionary<string, int>();
            if (purchase != null)
            {
                foreach (KeyValuePair<string, int> item in purchase)
                {
                    // Adds the bonus to each purchased item, for example 100 plus 20 gives 120.
                    // Bonus entries for items not in purchase are ignored.
                    dictionary[item.Key] = item.Value + purchaseBonus.ValueForKey(item.Key, 0);
                }
            }

            return dictionary;
        }
    }

    public bool BonusOfferAvailable
    {
        get
        {
            return PurchaseCount == 0;
        }
    }

    public int PurchaseCount
    {
        get
        {
            return User.Instance.ProductHistory.ValueForKey(id, 0);
        }
    }
}
