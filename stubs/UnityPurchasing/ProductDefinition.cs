// Stand-in for UnityEngine.Purchasing.ProductDefinition (Unity IAP): the product's id in the store.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
    }
}
