/*
 * Declares shared service types for ads, analytics, purchases, missions, notifications, resources
 * and web requests. Ads go through the iAds contract, which reports states as AdState values to
 * AdStateHandler callbacks and reports rewards to RewardHanlder callbacks as a currency id and an
 * amount. The other members are plain value sets and small contracts for analytics, console
 * commands and readiness checks.
 */
namespace SelneRa
{
	public enum AdState
	{
		AdLoaded = 0,
		AdFailedToLoad = 1,
		AdCloseAborted = 2,
		AdCloseFinish = 3,
		ReachedMaxLimit = 4,
		NotEnabled = 5,
	}

	/// <summary>
	/// The sender arrives typed as object, so a handler must cast it to learn which source raised
	/// the state.
	/// </summary>
	public delegate void AdStateHandler(object inSender, AdState inState);

	/// <summary>
	/// Passed to IsAdLoaded and IsAdAvailable in iAds to ask about one ad kind at a time.
	/// </summary>
	public enum AdType
	{
		Banner = 0,
		Interstitial = 1,
		Video = 2,
		RewardVideo = 3,
		Offerwall = 4,
	}

	public enum AdsPlacementType
	{
		Launch = 0,
		Play = 1,
		LevelSelection = 2,
		LevelCompleted = 3,
		LevelFailed = 4,
		Settings = 5,
		Profile = 6,
		Store = 7,
		Gift = 8,
		MultiplayerExit = 9,
		ClashExit = 10,
		MultiplayerMatchEnd = 11,
		ChallengeFriends = 12,
	}

	public enum AdsProvider
	{
		Appodeal = 0,
		Tapjoy = 1,
		AdMob = 2,
		Fyber = 3,
		Vungle = 4,
		Domob = 5,
		Spotible = 6,
		Supersonic = 7,
		IronSource = 8,
	}

	public enum AnalyticsProvider
	{
		Flurry = 0,
		MAT = 1,
		DeltaDNA = 2,
		GameAnalytics = 3,
		Adjust = 4,
		Umeng = 5,
	}

	public enum CGPurchasableItemType
	{
		StoreItem = 0,
		Promo = 1,
		OneTimePurchase = 2,
	}

	public enum ChatType
	{
		Emoji = 0,
		ChatText = 1,
	}

	public enum FreeKickState
	{
		NONE = 0,
		READY = 1,
		READY_TO_PLAY = 2,
		PRE_WON = 3,
		WON = 4,
		PRE_MISS = 5,
		MISSED = 6,
		NEXT_FREEKICK = 7,
		COMPLETED = 8,
	}

	public interface IAnalytics
	{
		void Init(params string[] args);
		void RecordIAP(UnityEngine.Purchasing.Product inItem, string virtualCurrencyRecieved, int quantity);
		void RecordVirtualItemPurchase(double inTotalCost, string inCurrencyType, string inVirtualItemName, double inCostPerItem, int inQuantity);
		void SendCustomEvent(string inKey, System.Collections.Generic.Dictionary<string, object> inValues);
		void SendFunnelEvent(string inFunnelName, string inEventName, int inStepNumber);
	}

	public interface IConsole
	{
		void OnHelp();
		bool OnExecute(string[] args, string baseCommand);
	}

	/// <summary>
	/// Has the same bool IsReady() signature as IUserNotify, so a class can satisfy both with one
	/// method.
	/// </summary>
	public interface IWaitList
	{
		bool IsReady();
	}

	public enum MISSION_REWARD_TYPE
	{
		GOLD = 0,
		CASH = 1,
		ENERGY_IN_UNITS = 2,
		UNLIMITED_ENERGY = 3,
		BALL = 4,
		AVATARITEM = 5,
		BOOSTER_FIRE = 6,
		BOOSTER_FREEZE = 7,
		BOOSTER_MULTI = 8,
	}

	public enum MISSION_SUB_TYPE
	{
		TYPE_1 = 0,
		TYPE_2 = 1,
	}

	public enum MISSION_TYPE
	{
		PLAY_MATCH = 0,
		SCORE = 1,
		COLLECT_STAR = 2,
		GOAL = 3,
		REACH_MULTIPLIER = 4,
		PLAY_ONE_VS_ONE = 5,
		USE_BOOSTER = 6,
		OFFLINE_CHALLENGE = 7,
		EDGE_SHOTS = 8,
	}

	public enum NotificationType
	{
		NONE = 0,
		ONLINE_FRIENDS = 1,
		OFFLINE_CHALLENGES = 2,
		ONLINE_CHALLENGE = 3,
		FRIEND_REQUEST = 4,
		VERSION_UPDATE = 5,
	}

	/// <summary>
	/// The order differs from WebServiceEvent: here ERROR is 0 and COMPLETE is 1, while there
	/// COMPLETE is 2 and ERROR is 3, so converting between the two through int mixes up the
	/// outcomes.
	/// </summary>
	public enum ResourceEvent
	{
		ERROR = 0,
		COMPLETE = 1,
		PROGRESS = 2,
	}

	/// <summary>
	/// Receives a currency id string and an integer amount, and is handed to ShowRewardVideo and
	/// ShowOfferwall.
	/// </summary>
	public delegate void RewardHanlder(string currencyId, int inRewardAmount);

	public enum SoundEvent
	{
		Start = 0,
		End = 1,
		None = 2,
	}

	public enum StorePurchaseCurrencyType
	{
		RealMoney = 0,
		SoftCurrency = 1,
		HardCurrency = 2,
		Energy = 3,
		Ads = 4,
		Gift = 5,
	}

	public enum VideoRewardTypes
	{
		Coins = 0,
		Cash = 1,
		Energy = 2,
		ExtraKick = 3,
		ExtraTime = 4,
		FreeKick = 5,
		TournamentRound = 6,
		FreeCoins = 7,
		FreeBooster = 8,
	}

	public enum WebRequestType
	{
		POST = 0,
		GET = 1,
	}

	/// <summary>
	/// NONE takes 0 here, so a default WebServiceEvent matches none of the real progress,
	/// completion or error states.
	/// </summary>
	public enum WebServiceEvent
	{
		NONE = 0,
		PROGRESS = 1,
		COMPLETE = 2,
		ERROR = 3,
	}

	/// <summary>
	/// Each Show method takes its own AdStateHandler. Reward video and offerwall also take a
	/// RewardHanlder, and only ShowRewardVideo has a flag for a native reward message.
	/// </summary>
	public interface iAds
	{
		void Init(string inAppId, string inKey);
		bool IsAdLoaded(AdType inType);
		void ShowBannerAd(object inObject, AdStateHandler inBannerStateHandler);
		void ShowVideoAd(AdStateHandler inVideoAdStateHandler);
		void ShowInterstitialAd(object inObject, AdStateHandler inInsterstatialStateHandler);
		void ShowPlacementAd(string placementId, AdStateHandler inBannerStateHandler);
		void ShowRewardVideo(string inCurrencyName, AdStateHandler inRewardAdStateHandler, RewardHanlder inRewardHandler, bool inShowNativeRewardMsg);
		void ShowOfferwall(string inCurrencyName, AdStateHandler inOfferwallStateHandler, RewardHanlder inRewardHandler);
		void HideBannerAd();
		void DestroyBanner();
		void DestroyInterstitial();
		void FetchAds();
		bool IsAdAvailable(AdType inType);
	}
}
