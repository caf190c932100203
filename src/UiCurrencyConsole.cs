/*
 * Registers a console command named "Currency" when the component starts. The console passes its
 * arguments to OnExecute, which parses a currency type and an integer amount and hands both to the
 * user data's AddCurrency.
 */
using SelneRa;
using UnityEngine;

public class UiCurrencyConsole : MonoBehaviour, IConsole {

    void Start()
    {
        UiConsole.Register("Currency", this);
    }

    public void OnHelp()
    {
        UiConsole.WriteLine("Currency value to add/remove");
    }

    public bool OnExecute(string[] args, string baseCommand)
    {
        bool isExecuted = false;
        //Currency 2 100
        if (args.Length == 2)
        {
            // Enum.TryParse accepts a member name or a numeric string such as "2"; an unknown name
            // is reported.
            CurrencyType currencyType;
            if (!System.Enum.TryParse(args[0], out currencyType))
            {
                UiConsole.WriteLine("Unknown currency : " + args[0]);
                return isExecuted;
            }
            int value = 0;
            // int.TryParse accepts a leading minus sign, so "-50" reaches AddCurrency as -50; text
            // outside the Int32 range fails to parse.
            bool isConverted = int.TryParse(args[1], out value);
            if (isConverted)
            {
                PlayerIOManager.UserData.AddCurrency(currencyType, value);
                UiConsole.WriteLine("Currency updated");
            }
            else
            {
                UiConsole.WriteLine("Cannot parse to INTEGER!!!!");
            }
        }
        return isExecuted;
    }
}
