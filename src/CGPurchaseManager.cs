/// <summary>
/// The store purchases; _SkipIAPVerification takes a purchase without checking its receipt (a debug flag).
/// </summary>
public class CGPurchaseManager
{
    public static bool _SkipIAPVerification;
}
