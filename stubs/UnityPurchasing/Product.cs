// Stand-in for UnityEngine.Purchasing.Product (Unity IAP): a store product, its definition and the store's metadata.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
    }
}
