/*
 * Console command handler registered under 'store' in Start; OnExecute branches on the first
 * argument to set store purchasing, debug IAP item visibility or verification skipping, and always
 * reports the command as handled.
 */
using UnityEngine;
using SelneRa;

public class StoreConsole : BaseBehaviour, IConsole
{
    void Start()
    {
        UiConsole.Register("store", this);
    }

    public void OnHelp()
    {
        UiConsole.WriteLine("Help from StoreConsole");
    }

    public bool OnExecute(string[] args, string baseCommand)
    {
        if (args[0] == "purchase")
        {
            // 'purchase 1' turns store purchasing on and any other number turns it off; an
            // argument that is not a number throws.
            int value = int.Parse(args[1]);
            PurchaseManager.pPurchaseThroughStore = value == 1 ? true : false;
        }
        else if (args[0] == "iapdbg" && args.Length == 2)
        {
            bool isEnabled = args[1].Equals("on");

            if (isEnabled)
            {
                PlayerPrefs.SetInt("ShowDebugIAPItems", 0);
            }
            else
            {
                PlayerPrefs.DeleteKey("ShowDebugIAPItems");
            }

            UiConsole.WriteLine("Debug Items purchase enabled? : " + isEnabled);
        }
        else if (args[0] == "skipverification")
        {
            int value = int.Parse(args[1]);
            CGPurchaseManager._SkipIAPVerification = value == 1 ? true : false;
        }
        return true;
    }
}
