/*
 * Describes sale promotions read with XmlSerializer: a SalePromoData root holds SalePromoItem
 * entries, each with prices, times, display limits, rewards and per-language title and banner
 * text. Text is picked at read time by matching each Locale's Language against
 * Localization.language. SaleItemMappings links reward types to scene objects, so a reward's
 * RewardType can fetch the object to show.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

namespace SelneRa.Promotion.Sale
{
	public class SalePromoRewards
	{
		public string Type;
		public int Count = 0;
		public string IconPath;
		public string AssetPath;
		/// <summary>
		/// Stays End, outside the real reward types, unless the data sets it.
		/// </summary>
		public SalePromoItemData.SaleRewardType RewardType = SalePromoItemData.SaleRewardType.End;
	}

	[System.Serializable]
	public class SalePromoItemData
	{
		public enum PurchaseType
		{
			AppStore,
			InGame,
			End
		};

		public enum TargetUserType
		{
			All,
			FreeUser,
			PaidUser,
			End
		}

		public enum SaleRewardType
		{
			HardCurrency,
			SoftCurrency,
			Energy,
			Ball,
			AvatarItems,
			Bag,
			End
		}
		
		[XmlElement(ElementName = "SaleId")]
		public string _SaleId;
		
		[XmlElement(ElementName = "IconPath")]
		public string _IconPath;

		[XmlElement(ElementName = "StartTime")]
		public string _StartTime;
		
		[XmlElement(ElementName = "EndTime")]
		public string _EndTime;
		
		[XmlElement(ElementName = "OriginalPrice")]
		public float _OriginalPrice;
		
		[XmlElement(ElementName = "SalePrice")]
		public float _SalePrice;
		
		[XmlElement(ElementName = "Discount")]
		public float _Discount;
		
		/// <summary>
		/// Field initializers survive deserialization when an element is absent, so 1, 1 and 5 act
		/// as defaults.
		/// </summary>
		[XmlElement(ElementName = "LaunchSessionsToShowSalePromo")]
		public int LaunchSessionsToShowSalePromo = 1;
		
		[XmlElement(ElementName = "FocusSessionsToShowSalePromo")]
		public int FocusSessionsToShowSalePromo = 1;
		
		[XmlElement(ElementName = "TotalPopupsToShowPerDay")]
		public int TotalPopupsToShowPerDay = 5;
		
		[XmlElement("ProductIdInStore")]
		public string _ProductId;
		
		[XmlElement("ProductIdInStoreOriginal")]
		public string _ProductIdOriginal;
		
		[XmlElement("PriceInDollars")]
		public double _Price;

		[XmlElement("TargetUserType")]
		public TargetUserType _UserType;
		
		[XmlElement("PurchaseType")]
		public PurchaseType _PurchaseType;

		/// <summary>
		/// XmlElement on an array means repeated PromoRewards elements sit directly in the item,
		/// with no wrapping element.
		/// </summary>
		[XmlElement(ElementName = "PromoRewards")]
		public SalePromoRewards[] PromoRewards;

		/// <summary>
		/// Without an attribute, XmlSerializer still reads this public field from an element named
		/// SaleInfo.
		/// </summary>
		public string SaleInfo;


		[XmlElement(ElementName = "Titles")]
		public Locale[] _Titles;

		[XmlElement(ElementName="Banner")]
		public Locale[] _Banners;
		
		
		/// <summary>
		/// Returns the ID of the first entry whose Language matches, or an empty string when the
		/// array is null or nothing matches.
		/// </summary>
		public string GetTitle()
		{
			if(_Titles != null)
			{
				for(int i=0; i<_Titles.Length; i++)
				{
					if(Localization.language.Equals(_Titles[i].Language))
					{
						return _Titles[i].ID;
					}
				}
			}
			
			return string.Empty;
		}

		/// <summary>
		/// Same first-match lookup as GetTitle, over _Banners.
		/// </summary>
		public string GetBannerText()
		{
			if(_Banners != null)
			{
				for(int i=0; i<_Banners.Length; i++)
				{
					if(Localization.language.Equals(_Banners[i].Language))
					{
						return _Banners[i].ID;
					}
				}
			}

			return string.Empty;
		}
	}

	[Serializable]
	[XmlRoot(ElementName = "SalePromoData", Namespace = "")]
	public class SalePromoData
	{
		[XmlElement(ElementName = "SalePromoItem")]
		public SalePromoItemData[] Items;
	}

	[Serializable]
	public class SaleItemMapping
	{
		public GameObject _Object;
		public SalePromoItemData.SaleRewardType _RewardType = SalePromoItemData.SaleRewardType.AvatarItems;
	}


	public class SaleItemMappings : MonoBehaviour
	{
		public int _Index = 0;
		public SaleItemMapping[] _Mappings;

		/// <summary>
		/// Linear search returning the first match, so a later mapping with the same type is never
		/// reached; no match logs an error and returns null.
		/// </summary>
		public GameObject GetObjectByRewardType(SalePromoItemData.SaleRewardType rewardType)
		{
			for(int i=0; i<_Mappings.Length; i++)
			{
				if(_Mappings[i]._RewardType == rewardType)
				{
					return _Mappings[i]._Object;
				}
			}

			Debug.LogError("Object not found for " + rewardType);
			return null;
		}

	}
}
