/// <summary>
/// The purchase panel; InAppPurchasedKey marks in the user data that the player has bought in the app store.
/// </summary>
public class UiPurchase : GuiPanel
{
    public const string InAppPurchasedKey = "InAppPurchased";
}
