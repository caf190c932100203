// Stand-in for UnityEngine.Purchasing.Product (Unity IAP): a store product.
namespace UnityEngine.Purchasing
{
    public class Product
    {
    }
}
