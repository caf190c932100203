using SelneRa;

/// <summary>
/// The in-game purchase flow; pPurchaseThroughStore sends purchases through the app store. ShowPurchaseUI opens the
/// purchase panel when the player lacks a currency.
/// </summary>
public class PurchaseManager : Singleton<PurchaseManager>
{
    public static bool pPurchaseThroughStore { get; set; }

    public UiPurchase _PurchasePanel;

    void Awake()
    {
        RegisterSingleton(this);
    }

    public void ShowPurchaseUI(CurrencyType inType)
    {
        CGDebug.Log("PurchaseManager : not enough " + inType);
        _PurchasePanel.Show(true);
    }
}
