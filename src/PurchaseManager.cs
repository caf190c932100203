/// <summary>
/// The in-game purchase flow; pPurchaseThroughStore sends purchases through the app store.
/// </summary>
public class PurchaseManager
{
    public static bool pPurchaseThroughStore { get; set; }
}
