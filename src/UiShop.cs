/// <summary>
/// The shop panel.
/// </summary>
public class UiShop : GuiSingleton<UiShop>
{
	/// <summary>Opens the store on the packs of the given currency.</summary>
	public static void LoadStoreWithType(CurrencyType inType, bool inAnimate)
	{
		PurchaseManager.Instance.ShowPurchaseUI(inType);
	}
}
