// Stand-in for the phone's app store billing service (not rebuilt): it lists the products asked
// for and refuses every purchase as unpaid, unless a test sets PayNextPurchases.
using System.Collections.Generic;

namespace AppStore
{
    /// <summary>
    /// The billing service's calls.
    /// </summary>
    public static class Store
    {
        /// <summary>
        /// Set only by tests: while true, purchases are paid.
        /// </summary>
        public static bool PayNextPurchases;

        /// <summary>
        /// Product ids of every purchase asked for, oldest first.
        /// </summary>
        public static List<string> PurchaseRequests = new List<string>();

        /// <summary>
        /// The catalogue: of the product ids asked for, those on sale, which here is all of them.
        /// </summary>
        public static List<string> QueryProducts(List<string> productIds)
        {
            return new List<string>(productIds);
        }

        /// <summary>
        /// Asks the player to pay for the product; true when paid.
        /// </summary>
        public static bool Purchase(string productId)
        {
            PurchaseRequests.Add(productId);
            return PayNextPurchases;
        }
    }
}
