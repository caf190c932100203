// Stand-in for Unity IAP's store controller (IStoreController): the catalogue's products and InitiatePurchase. No
// store or payment is reached: every purchase answers declined, unless a test's own call sets pTestPurchasesPaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StoreController
    {
        /// <summary>Test hook only: while set, purchases answer paid. Nothing in the game or the start sets it.</summary>
        public static bool pTestPurchasesPaid;

        private readonly Dictionary<string, Product> mProducts = new Dictionary<string, Product>();

        public StoreController(IEnumerable<string> inProductIds)
        {
            foreach (string id in inProductIds)
            {
                mProducts[id] = new Product { definition = new ProductDefinition { id = id } };
            }
        }

        public Product WithID(string inId)
        {
            Product product;
            return inId != null && mProducts.TryGetValue(inId, out product) ? product : null;
        }

        /// <summary>Answers through inOnPaid (with a receipt) or inOnDeclined.</summary>
        public void InitiatePurchase(Product inProduct, string inPayload, Action<Product, string> inOnPaid, Action<Product> inOnDeclined)
        {
            Debug.Log("IAP: purchase of " + inProduct.definition.id + (pTestPurchasesPaid ? " paid" : " declined"));
            if (pTestPurchasesPaid)
            {
                inOnPaid(inProduct, "{\"Store\":\"test\",\"Payload\":\"" + inPayload + "\"}");
            }
            else
            {
                inOnDeclined(inProduct);
            }
        }
    }
}
