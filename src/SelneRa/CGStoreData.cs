using UnityEngine;
using System.Xml.Serialization;

namespace SelneRa {
    /// <summary>
    /// Receipt details for Apple store purchases. Each store's class keeps its own identifier
    /// fields, but all share the price and UserData fields.
    /// </summary>
    public class CGIAPFraudProtectionInfoIOS
    {
        public string OriginalReceipt;
        public string TransactionIdentifier;
        /// <summary>
        /// USDPrice is a double while LocalePrice is a decimal. Mixing them in arithmetic needs an
        /// explicit conversion.
        /// </summary>
        public double USDPrice;
        public decimal LocalePrice;
        public UserData UserData;
    }

    public class CGIAPFraudProtectionInfoAndroid
    {
        public string OriginalJSON;
        public string Signature;
        public string OrderId;
        public double USDPrice;
        public decimal LocalePrice;
        public UserData UserData;
    }

    public class CGIAPFraudProtectionInfoAmazon
    {
        /// <summary>
        /// Field names are lower case, so the XML element names must match them exactly.
        /// </summary>
        public string receipt;
        public string awsuuid;
        public string iap_id;
        public double USDPrice;
        public decimal LocalePrice;
        public UserData UserData;
    }

    /// <summary>
    /// Base fields shared by every store entry. A MarketItem element carries these along with the
    /// fields of CGMarkeItem.
    /// </summary>
    public class CGPurchasableItem
    {
        //Properties
        /// <summary>
        /// Name used for debugging. Actual title is from Localization book.
        /// </summary>
        [XmlElement("Name")]
        public string _Name;

        /// <summary>
        /// Description used for debugging. Actual title is from Localization book.
        /// </summary>
        [XmlElement("Description")]
        public string _Description;

        /// <summary>
        /// The actual reward amount based on HUD display
        /// </summary>
        [XmlElement("ActualReward")]
        public int _ActualRewardCount;

        /// <summary>
        /// The visible reward amount for consumable items
        /// </summary>
        [XmlElement("RewardCount")]
        public int _RewardCount;

        [XmlElement("RewardingCurrencyType")]
        public StorePurchaseCurrencyType _RewardingCurrencyType;

        [XmlElement("SpendingCurrencyType")]
        public StorePurchaseCurrencyType _SpendingCurrencyType;

        /// <summary>
        /// Id in Items - Must matches those in p_ store file.
        /// </summary>
        [XmlElement("InGameItemId")]
        public string _ItemId;

        /// <summary>
        /// The icon path which located in Icon Folder.
        /// </summary>
        [XmlElement("IconPath")]
        public string _IconPath;

        //Flags
        [XmlElement("ExtraOffer")]
        public int _ExtraOffer;

        /// <summary>
        /// On sale flag is setting on store side
        /// </summary>
        [XmlElement("OnSale")]
        public bool _OnSale;

        [XmlElement("Popular")]
        public bool _Popular;

        [XmlElement("DebugItem")]
        public bool _DebugItem;

        /// <summary>
        /// marks when it's a "Sale Item"
        /// </summary>
        [XmlElement("IsSaleItem")]
        public bool _IsSaleItem;
    }

    /// <summary>
    /// Adds the store-facing identifiers and price to the inherited reward and display fields.
    /// </summary>
    public class CGMarkeItem : CGPurchasableItem
    {
        /// <summary>
        /// Actual Product ID for refered multiple stores.
        /// This is the default Product Id.
        /// </summary>
        [XmlElement("ProductIdInStore")]
        public string _ProductId;

        [XmlElement("Price")]
        public double _Price;

        [XmlElement("AdjustItemID")]
        public string _AdjustItemID;

    }

    /// <summary>
    /// With no wrapper element, each VirtualCurrency and MarketItem appears directly under
    /// PurchaseItems as a repeated element. Their order in the file becomes the array order.
    /// </summary>
    [XmlRoot("PurchaseItems")]
    public class CGStoreData
    {

        [XmlElement("Version")]
        public int _Version;

        [XmlElement("VirtualCurrency")]
        public StorePurchaseCurrencyType[] _VirtualCurrencyTypes;

        /// <summary>
        /// Items are deserialized as CGMarkeItem, so its own elements and the base class elements
        /// are both read.
        /// </summary>
        [XmlElement("MarketItem")]
        public CGMarkeItem[] _MarketItems;
    }
}
