using System;
using System.Linq;
using SelneRa;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store purchases; _SkipIAPVerification takes a purchase without checking its receipt (a debug flag).
/// The market items come from the store data (StoreData.xml); a purchase goes through the app store and is told
/// by the events; a paid one is kept in the purchase history.
/// </summary>
public class CGPurchaseManager
{
    public static bool _SkipIAPVerification;

    public static event Action<Product> OnItemPurchaseStarted;
    public static event Action<Product, string> OnItemPurchased;
    public static event Action<Product> OnItemPurchaseCancel;
    /// <summary>The error code: 1, an item the store does not sell.</summary>
    public static event Action<int> OnUnexpectedError;

    private static CGStoreData mStoreData;
    private static StoreController mStore;

    public static CGMarkeItem[] GetMarketItems()
    {
        if (mStoreData == null)
        {
            TextAsset xml = Resources.Load<TextAsset>("StoreData");
            mStoreData = Utilities.DeserializeFromXml<CGStoreData>(xml.text, "StoreData.xml", false);
            mStore = new StoreController(mStoreData._MarketItems.Select(item => item._ProductId));
        }
        return mStoreData._MarketItems;
    }

    public static Product GetItemsMetadata(string inProductId)
    {
        GetMarketItems();
        return mStore.WithID(inProductId);
    }

    public static void BuyItem(string inProductId, string inPayload)
    {
        Product product = GetItemsMetadata(inProductId);
        if (product == null)
        {
            CGDebug.LogError("CGPurchaseManager : no store item " + inProductId);
            OnUnexpectedError?.Invoke(1);
            return;
        }
        OnItemPurchaseStarted?.Invoke(product);
        mStore.InitiatePurchase(product, inPayload, OnPaid, item => OnItemPurchaseCancel?.Invoke(item));
    }

    private static void OnPaid(Product inProduct, string inReceipt)
    {
        CGMarkeItem item = Array.Find(mStoreData._MarketItems, i => i._ProductId == inProduct.definition.id);
        UserData.pInstance.PurchaseHistroy._Purchases.Add(new CGPurchaseHistoryData(item));
        UserData.pInstance.DollarsSpent += (float)item._Price;
        UserData.Save();
        OnItemPurchased?.Invoke(inProduct, inReceipt);
    }
}
