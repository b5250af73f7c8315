using System.Collections.Generic;
using AppStore;
using UnityEngine;

/// <summary>
/// The app store's billing: on first use it asks the store which of MetaData's products are on
/// sale, and it buys a product through the store, granting it only once paid.
/// </summary>
public class Biller : Singleton<Biller>
{
    /// <summary>
    /// The products the store has on sale, by product id.
    /// </summary>
    public Dictionary<string, ProductDefinition> billingProducts;

    public Biller()
    {
        var productIds = new List<string>(MetaData.Instance.productDefinitions.Keys);
        Debug.Log("store: products " + string.Join(", ", productIds));
        billingProducts = new Dictionary<string, ProductDefinition>();
        foreach (var productId in Store.QueryProducts(productIds))
        {
            billingProducts[productId] = MetaData.Instance.productDefinitions[productId];
        }
    }

    /// <summary>
    /// Asks the store to charge for the product. Paid, the product is provisioned and
    /// successDelegate called; unpaid, nothing changes and failDelegate is called.
    /// </summary>
    public void Purchase(ProductDefinition productDefinition, VoidDelegate successDelegate = null, VoidDelegate failDelegate = null)
    {
        bool paid = Store.Purchase(productDefinition.id);
        Debug.Log("store: purchase " + productDefinition.id + (paid ? " paid" : " refused unpaid"));
        if (!paid)
        {
            if (failDelegate != null)
            {
                failDelegate();
            }
            return;
        }
        productDefinition.Provision();
        if (successDelegate != null)
        {
            successDelegate();
        }
    }
}
