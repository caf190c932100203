// Stand-in for UnityEngine.Purchasing.ProductMetadata (Unity IAP): what the store tells of a product. No store is
// reached, so the localized price stays empty (the callers then show the price of their own catalogue).
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString = string.Empty;
        public decimal localizedPrice;
    }
}
