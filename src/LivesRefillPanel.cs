/*
 * Runs the lives (energy) refill screen: it shows current lives and the refill countdown, and
 * offers four ways to get more lives, which are a hard-currency full refill, two store products
 * for unlimited lives, and a rewarded video capped per day. The static ShowEnergyPanel loads the
 * panel bundle and shows the instance. OnShown then subscribes to the purchase manager's events,
 * picks the full-refill cost for the current energy count and fills in store prices. Start
 * subscribes to the energy manager, whose update and countdown events keep labels and buttons
 * current until OnDestroy unsubscribes. The daily video limit is kept in UserData as a first-watch
 * time plus a count, compared against the server date.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SelneRa;
using UnityEngine.Purchasing;

public class LivesRefillPanel : GuiSingleton<LivesRefillPanel>
{
	public UILabel _FullLivesLabel;
	public UILabel _RefillingTimerLabel;
	public UILabel _CurrentLivesLabel;
	
	public UILabel _UnlimitedLivesLabel;
	public UILabel _UnlimitedIILivesLabel;

	public UILabel _FullLivesCostLabel;
	public UILabel _UnlimitedLivesCostLabel;
    public UILabel _UnlimitedLivesIICostLabel;

    public UIButton _WatchAd;
	
    public GameObject _WatchAdShiner;
    public GameObject _UnlimitedBtnShiner;
    public GameObject _UnlimitedIIBtnShiner;

    public UILabel _UnlimitedTimeReamining;
    public UILabel _UnlimitedTimeIIReamining;
    public UILabel _EnergyAvailable;

    public GameObject _UnlimitedSprite;

    public string _UnlimitedHeartsProductId = "hearts_unlimited";
	public string _DefaultRefillingTimerTxt = "refillsIn";
	public string _UnlimitedText = "unlimited";

    /// <summary>
    /// Chooses which remaining-time label HandleUnlimitedEnergyCountdown writes to; set from recent
    /// purchase history in Start and again on each unlimited purchase.
    /// </summary>
    string mLastPurchasedUnlimitedProductId = "hearts_unlimited";

    public CGWidget _UnlimitedBuyBtn;
    public CGWidget _UnlimitedIIBuyBtn;
    
    public Anim3D _UnlimitedIIBuyBtnAnim;

    public CGWidget _FullLivesBtn;

	EnergyManager mEnergyManager;

	/// <summary>
	/// UserData key holding the server time of the first rewarded video collected on the current
	/// day; its date alone is compared in CheckVideoAdButtonStatus.
	/// </summary>
	const string mLastVideoEnergyRefillTime = "LastVidEnergyRefill";
	/// <summary>
	/// UserData key holding how many rewarded videos were collected on the day stored under the key
	/// above.
	/// </summary>
	const string mVideoEnergyRefillCount = "VidEnergyRefillCount";
	/// <summary>
	/// Reset to 0 on every status check and loaded from UserData only when the stored time is
	/// today, so the first collect of a new day restarts the count and rewrites the stored time.
	/// </summary>
	int mVideosWatchedCount = 0;
	/// <summary>
	/// Stays at its previous value (0 before any match) when no refill range contains the current
	/// energy count.
	/// </summary>
	int mFullRefillCost = 0;
	/// <summary>
	/// Set while the pause countdown coroutine runs, so Update starts at most one at a time.
	/// </summary>
	bool mIsCountingDown = false;

	protected override void OnShown()
	{
		base.OnShown ();
		CheckVideoAdButtonStatus();
        
		// These four subscriptions are removed again in Hide.
		CGPurchaseManager.OnItemPurchaseStarted += HandleOnItemPurchaseStarted;
		CGPurchaseManager.OnItemPurchased += OnItemPurchased;
		CGPurchaseManager.OnItemPurchaseCancel += OnItemPurchaseCancel;
		CGPurchaseManager.OnUnexpectedError += OnPurchaseFailed;

		// The first range whose inclusive Min..Max contains the current count sets the cost, e.g.
		// ranges 0–1 cost 10 and 2–4 cost 6 with 3 lives gives 6.
		foreach(var refillValue in mEnergyManager._FullRefillValues)
		{
			if(mEnergyManager.EnergyCount >= refillValue._EnergyRange._Min && mEnergyManager.EnergyCount <= refillValue._EnergyRange._Max)
			{
				mFullRefillCost = refillValue._Cost;
				break;
			}
		}
		_FullLivesCostLabel.text = mFullRefillCost.ToString();
		// Shows the state after a full refill, e.g. "5/5", not the current count.
		_FullLivesLabel.text = mEnergyManager.MaxEnergy+"/" +mEnergyManager.MaxEnergy;

        CGMarkeItem[] storeItems = CGPurchaseManager.GetMarketItems();

		if(storeItems != null)
		{
			foreach(CGMarkeItem item in storeItems)
			{
				if(item._ProductId == _UnlimitedHeartsProductId)
				{
                    Product product = CGPurchaseManager.GetItemsMetadata(item._ProductId);
					if(product != null)
					{
						string localizedPrice = product.metadata.localizedPriceString;
						// Uses the store's localized price when present, else "$" plus the
						// configured price; if the store returns no product, the label keeps its
						// previous text.
						_UnlimitedLivesCostLabel.text = string.IsNullOrEmpty(localizedPrice) ? "$" + item._Price.ToString() : localizedPrice;
					}
				}
                else if(item._ProductId == Get24HoursProductID())
                {
                    Product product = CGPurchaseManager.GetItemsMetadata(item._ProductId);
                    if (product != null)
                    {
                        string localizedPrice = product.metadata.localizedPriceString;
                        _UnlimitedLivesIICostLabel.text = string.IsNullOrEmpty(localizedPrice) ? "$" + item._Price.ToString() : localizedPrice;
                    }
                }
			}
		}
	}

    /// <summary>
    /// Looked up on each call rather than cached, so every comparison in this class uses whatever
    /// GameDataConfig returns at that moment.
    /// </summary>
    string Get24HoursProductID()
    {
        return GameDataConfig.GetString("Unlimited24Hours", "unlimited_hearts_24");
    }

	public override void Hide(bool animate = true)
	{
		base.Hide(animate);
		CGPurchaseManager.OnItemPurchaseStarted -= HandleOnItemPurchaseStarted;
		CGPurchaseManager.OnItemPurchased -= OnItemPurchased;
		CGPurchaseManager.OnItemPurchaseCancel -= OnItemPurchaseCancel;
		CGPurchaseManager.OnUnexpectedError -= OnPurchaseFailed;
	}

	/// <summary>
	/// The video button is enabled only when energy is not full and either no watch was recorded,
	/// the recorded date is an earlier day, or today's count is below the daily maximum. For
	/// example, with a maximum of 3, two watches today leave it enabled and three disable it. A
	/// recorded date later than today leaves it disabled.
	/// </summary>
	void CheckVideoAdButtonStatus()
	{
		bool isActive = false;
		string lastRefill = UserData.GetString(mLastVideoEnergyRefillTime, string.Empty);
		mVideosWatchedCount = 0;
		// Fetched lazily so that OnShown, which reads mEnergyManager right after this call, works
		// whether or not Start has run.
		if (mEnergyManager == null)
		{
			mEnergyManager = EnergyManager.GetInstance ();
		}

        if (!mEnergyManager.pHasFullEnergy)
        {
            if (string.IsNullOrEmpty(lastRefill))
            {
                isActive = true;
            }
            else
            {
                // Parses the string written by OnCollectRewards. Comparing dates only ignores time
                // of day: a watch at 23:50 and a check at 00:10 the next day give Days = 1, which
                // enables the button.
                DateTime dateTime = DateTime.Parse(lastRefill);
                TimeSpan dateDifference = ServerTime.pCurrentTime.Date.Subtract(dateTime.Date);

                if (dateDifference.Days == 0)  //Checking if its on same day
                {
                    mVideosWatchedCount = UserData.GetInt(mVideoEnergyRefillCount,0);
                    if (mVideosWatchedCount < CGAdManager.GetMaxRewardsAdsPerDay(VideoRewardTypes.Energy))
                    {
                        isActive = true;
                    }
                }
                else if (dateDifference.Days > 0)
                {
                    isActive = true;
                }
            }
        }

		if(_WatchAd != null)
		{
            _WatchAd.isEnabled = isActive;
            
            // The shiner follows the button state: hidden when disabled, shown when enabled.
            if (_WatchAdShiner != null && !isActive)
            {
                _WatchAdShiner.gameObject.SetActive(false);
            }
            else if (_WatchAdShiner != null)
            {
                _WatchAdShiner.gameObject.SetActive(true);
            }
        }
	}

	void Start()
	{
		mEnergyManager = EnergyManager.GetInstance ();
		mEnergyManager.EnergyRefillCountdown += HandleOnRefillingEnergy;

		mEnergyManager.OnEnergyUpdate += OnEnergyUpdate;

		// Fills the labels immediately rather than waiting for the first energy event.
		OnEnergyUpdate (mEnergyManager.EnergyCount, mEnergyManager.MaxEnergy);

		// With full energy no countdown runs, so the timer text is set once for a zero countdown.
		if (mEnergyManager.EnergyCount == mEnergyManager.MaxEnergy)
		{
			HandleOnRefillingEnergy(0);
		}

		string unlimitedLivesDesc = Localization.Get("unlimited_lives_desc");
		// Converts minutes to fractional hours for the text, e.g. 120 gives 2 and 90 gives 1.5.
		_UnlimitedLivesLabel.text = string.Format(unlimitedLivesDesc, mEnergyManager._UnlimitedEnergyDurationInMin/60d);

        unlimitedLivesDesc = Localization.Get("unlimited_lives_desc");
        if (_UnlimitedIILivesLabel != null)
        {            
            _UnlimitedIILivesLabel.text = string.Format(unlimitedLivesDesc, mEnergyManager._UnlimitedEnergyIIDurationInMin / 60d);
        }

        if (UserData.pInstance.PurchaseHistroy != null)
        {
            // The first entry in the returned list that matches either unlimited product decides
            // which remaining-time label is used; otherwise the default field value stays.
            List<CGPurchaseHistoryData> purchaseHistory = UserData.pInstance.PurchaseHistroy.GetPurchasesWithinTheLast(1);
            if (purchaseHistory != null)
            {
                foreach (CGPurchaseHistoryData item in purchaseHistory)
                {
                    if (item._ProductId == _UnlimitedHeartsProductId || item._ProductId == Get24HoursProductID())
                    {
                        mLastPurchasedUnlimitedProductId = item._ProductId;
                        break;
                    }
                }
            }
        }
    }

	/// <summary>
	/// Called by the energy manager with current and maximum lives; it refreshes every label and
	/// button that depends on them, then rechecks video eligibility.
	/// </summary>
	void OnEnergyUpdate(int inCurrentLives,int inMaxLives)
	{
		if (_CurrentLivesLabel != null)
		{
            if (_UnlimitedSprite != null)
            {
                _UnlimitedSprite.SetActive(mEnergyManager.pIsUnlimitedEnergyOn);
            }

			if(mEnergyManager.pIsUnlimitedEnergyOn)
			{
                _CurrentLivesLabel.text = Localization.Get(_UnlimitedText);
			}
            else 
            {
                _CurrentLivesLabel.text = inCurrentLives.ToString();
            }
        }
        // This label reads the count straight from UserData's energy data, not from
        // inCurrentLives.
        _EnergyAvailable.text = UserData.pInstance.energyData.energyCount.ToString();
		// When unlimited is off, the cost labels come back and the remaining-time labels hide;
		// when it is on, their state is left as it was.
		if(!mEnergyManager.pIsUnlimitedEnergyOn)
		{
			if(_UnlimitedLivesCostLabel != null){_UnlimitedLivesCostLabel.gameObject.SetActive(true);}
            if(_UnlimitedLivesIICostLabel != null){_UnlimitedLivesIICostLabel.gameObject.SetActive(true);}
            if (_UnlimitedTimeReamining != null)
			    _UnlimitedTimeReamining.gameObject.SetActive(false);
            if (_UnlimitedTimeIIReamining != null)
                _UnlimitedTimeIIReamining.gameObject.SetActive(false);
		}

		// The timer shows while unlimited is active or while lives are below the maximum, e.g. 3/5
		// shows it and 5/5 hides it.
		if (_RefillingTimerLabel != null)
		{
			bool state = false;

			if(mEnergyManager.pIsUnlimitedEnergyOn)
			{
				state = true;
			}
			else
			{
				state = inCurrentLives < inMaxLives;
			}
			_RefillingTimerLabel.enabled = state;
		}


		if (_FullLivesBtn != null) 
		{
		    // A full refill is offered only while lives are below the maximum.
		    if(inCurrentLives >= inMaxLives)
		    {
				_FullLivesBtn.SetDisabled(true,true);
		    }
		    else
		    {
				_FullLivesBtn.SetDisabled(false,true);
		    }
		}

		// Video eligibility depends on whether energy is full, so it is rechecked on every energy
		// change.
		CheckVideoAdButtonStatus();
	}

    /// <summary>
    /// A negative countdown hides the timer and is treated as zero. The hours field uses
    /// TotalHours, so 90000 seconds shows as "25:00:00". The text is then copied into the
    /// remaining-time label of whichever unlimited product was bought last.
    /// </summary>
    void HandleUnlimitedEnergyCountdown(double inCountdownTime)
    {
        if (inCountdownTime <0)
        {
            _RefillingTimerLabel.enabled =false;
            inCountdownTime =0;
        }
        
        var timeSpan = TimeSpan.FromSeconds(inCountdownTime);
        _RefillingTimerLabel.text = string.Format("{0:00}:{1:00}:{2:00}",(int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);

        if (mLastPurchasedUnlimitedProductId == _UnlimitedHeartsProductId)
        {
            _UnlimitedTimeReamining.text = _RefillingTimerLabel.text;
        }
        else if (mLastPurchasedUnlimitedProductId == Get24HoursProductID())
        {
            _UnlimitedTimeIIReamining.text = _RefillingTimerLabel.text;
        }
    }

    /// <summary>
    /// Negative countdowns clamp to zero. The localized template gets "+" plus the recover count,
    /// then minutes and seconds. Only the Minutes component is passed, so 3700 seconds (1h 1m 40s)
    /// shows as 1 minute and 40 seconds.
    /// </summary>
    void HandleOnRefillingEnergy(double inNextLiveCountdown)
	{
		if (inNextLiveCountdown < 0)
        {
            inNextLiveCountdown = 0;
        }

        var timeSpan = TimeSpan.FromSeconds(inNextLiveCountdown);
        _RefillingTimerLabel.text = string.Format(Localization.Get(_DefaultRefillingTimerTxt),"+"+mEnergyManager._RecoverEnergyCount, timeSpan.Minutes, timeSpan.Seconds);
	}

    public override void Update()
    {
        base.Update();
        // While paused, the energy countdown is driven from here, by one coroutine at a time.
        if (PauseManager.PauseCallCount != 0 && !mIsCountingDown)
        {
            mIsCountingDown = true;
            StartCoroutine(CountDownTimer());
        }
    }

    /// <summary>
    /// Ticks the energy manager every half second while any pause is active, then clears the flag
    /// so a later pause can start a new coroutine.
    /// </summary>
    IEnumerator CountDownTimer()
    { 
        while (PauseManager.PauseCallCount != 0)
        {
            mEnergyManager.EnergyCountdown();
            yield return new WaitForSeconds(0.5f);
        }
        mIsCountingDown = false;
    }

    void OnDisable()
    {
        // Hiding stops the coroutine, so the next Update of a pause starts it again.
        mIsCountingDown = false;
    }

	public void OnCloseButtonClick()
	{
		Hide(true);
	}

	protected override void OnHidden ()
	{
		base.OnHidden ();

		// Hide already removed this handler; removing a delegate that is not subscribed does
		// nothing in C#.
		CGPurchaseManager.OnItemPurchased -= OnItemPurchased;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (mEnergyManager != null)
		{
			mEnergyManager.EnergyRefillCountdown -= HandleOnRefillingEnergy;
			mEnergyManager.OnEnergyUpdate -= OnEnergyUpdate;
		}
	}

	/// <summary>
	/// Destroys the panel, unloads the bundle that ShowEnergyPanel loaded, and removes itself from
	/// the tween-out event.
	/// </summary>
	void OnTweenOutCompleteEvent ()
	{
		Destroy (this.gameObject);

		ResourceManager.Unload("buylives.unity3d/Panel - BuyLives",false,true);
		OnTweenOutComplete -= OnTweenOutCompleteEvent;
	}

	/// <summary>
	/// With enough hard currency (e.g. 10 against a cost of 6) it sends the soft-purchase
	/// analytics, fills energy, records the spend and subtracts the cost, leaving 4. Otherwise it
	/// opens the hard-currency purchase UI without refilling.
	/// </summary>
	public void OnRefillFullLiveClick()
	{
		if(PlayerIOManager.UserData.pHardCurrency >= mFullRefillCost)
		{
            Dictionary<string, object> analyticParams = new Dictionary<string, object> { { "livesRefill", mFullRefillCost } };
            CGAnalyticsManager.SendCustomEvent(CGAnalyticEventsData.pInstance._SoftPurchaseEvent, analyticParams);

            mEnergyManager.SetToFullEnergy();

			// The analytics event and the subtraction both name hard currency, the currency checked above.
			// Any change to the payment currency should keep both calls consistent.
			CGAnalyticEventsData.pInstance.RecordCurrencySpentEvent(CurrencyType.HardCurrency, mFullRefillCost, "Store-Energy");
			
			PlayerIOManager.UserData.SubtractCurrency(CurrencyType.HardCurrency, mFullRefillCost);
		}
		else
		{			
			PurchaseManager.Instance.ShowPurchaseUI(CurrencyType.HardCurrency);
		}
	}

    /// <summary>
    /// Messages passed to the popup panel at each stage of a store purchase.
    /// </summary>
    public string _CheckingStore = "connecting";
    public string _PurchaseStart = "purchase_inprogress";
    public string _PurchaseSucessful = "purchase_success";
    public string _PurchaseFailed = "purchase_failed";

	/// <summary>
	/// Shows a popup with no OK button while the store is contacted; later purchase events show
	/// their own popups for start, success or failure.
	/// </summary>
	public void OnUnlimitedLivesClick()
	{
		if(ConnectivityMonitor.pIsInternetAvailable)
		{
			PopupData data = new PopupData();
			data.message = _CheckingStore;
			data.showOk = false;
			GuiManager.Instance.popupPanel.ShowPanel(data, true);
            // Purchase results arrive through the CGPurchaseManager events subscribed in OnShown,
            // not through this call.
            CGPurchaseManager.BuyItem(_UnlimitedHeartsProductId, string.Empty);
		}
		else
		{
			GuiManager.ShowNoInternetPopUp();
		}
	}

    public void OnUnlimitedLivesIIClick()
    {
        if (ConnectivityMonitor.pIsInternetAvailable)
        {
            PopupData data = new PopupData();
            data.message = _CheckingStore;
            data.showOk = false;
            GuiManager.Instance.popupPanel.ShowPanel(data, true);
            CGPurchaseManager.BuyItem(Get24HoursProductID(), string.Empty);
        }
        else
        {
            GuiManager.ShowNoInternetPopUp();
        }
    }

    /// <summary>
    /// Plays a rewarded ad for the energy reward type under the "EnergyPanel" placement; the
    /// outcome goes to VideoAdStateHandler.
    /// </summary>
    public void OnFreeLiveClick()
	{
		if(ConnectivityMonitor.pIsInternetAvailable)
		{
			RenbevikAdManager.ShowRewardAds (VideoRewardTypes.Energy, VideoAdStateHandler,"EnergyPanel");
		}
		else
		{
			GuiManager.ShowNoInternetPopUp ();
		}
	}

	/// <summary>
	/// Only AdCloseFinish leads to a reward popup; every other state is just logged.
	/// </summary>
	void VideoAdStateHandler (object inSender, AdState inState)
	{
		if(inState == AdState.AdCloseFinish )
		{
			int reward = CGAdManager.GetRewardValueForType(VideoRewardTypes.Energy);
			GuiManager.Instance._VideoRewardPopupPanel.ShowRewardPopup(VideoRewardTypes.Energy,reward,Localization.Get(CGAdManager.pVideoRewardsText),OnCollectRewards);
		}
		else
		{
			CGDebug.Log("Failed to load the video ad");
		}
	}

	/// <summary>
	/// Grants the energy reward. On the day's first collect (count 0) it stores the server time as
	/// the day marker, then increments and saves the count and rechecks the button. For example,
	/// with a daily maximum of 3, the third collect disables the button until the date changes.
	/// </summary>
	void OnCollectRewards ()
	{	
		int reward = CGAdManager.GetRewardValueForType (VideoRewardTypes.Energy);
        mEnergyManager.AddEnergy(reward, true, true);
		if(mVideosWatchedCount == 0)
		{
			UserData.AddData(mLastVideoEnergyRefillTime, ServerTime.pCurrentTime.ToString());
		}
		mVideosWatchedCount++;
		UserData.AddData (mVideoEnergyRefillCount, mVideosWatchedCount);
        UserData.Save();

        CheckVideoAdButtonStatus();
	}

	/// <summary>
	/// Only handles the offline case by showing the no-internet popup; when online it does nothing.
	/// </summary>
	public void OnAskFriendsClick()
	{
		if(!ConnectivityMonitor.pIsInternetAvailable)
		{
			GuiManager.ShowNoInternetPopUp();
		}
	}

    void HandleOnItemPurchaseStarted(Product obj)
    {
		PopupData data = new PopupData();
		data.message = _PurchaseStart;
		data.showOk = false;
		GuiManager.Instance.popupPanel.ShowPanel(data, true);
    }

	/// <summary>
	/// The two unlimited products differ. The first adds 200 energy through AddEnergy, and the
	/// 24-hour product switches unlimited energy on for its configured minutes. Both mark an in-app
	/// purchase in UserData, hide the panel and record the IAP. The success popup below is shown
	/// for any purchased product id, including ones not handled here.
	/// </summary>
	void OnItemPurchased (Product inItem, string inText) 
	{    
		if(inItem.definition.id == _UnlimitedHeartsProductId)
		{
            mLastPurchasedUnlimitedProductId = _UnlimitedHeartsProductId;
            UserData.AddData(UiPurchase.InAppPurchasedKey, 1);
        
			mEnergyManager.AddEnergy(200, false, true);
			
			Hide(true);

			// An analytics failure is logged so that it cannot stop the success popup from
			// showing.
			try
			{		
				CGAnalyticsManager.RecordIAP(inItem, CurrencyType.Energy.ToString(), 1);
			}
			catch(Exception e)
			{
				CGDebug.LogError("Error occurred while recording IAP event "+ inItem.metadata.localizedPrice + "\t" + e.Message);
			}
		}
        else if (inItem.definition.id == Get24HoursProductID())
        {
            mLastPurchasedUnlimitedProductId = Get24HoursProductID();
            UserData.AddData(UiPurchase.InAppPurchasedKey, 1);

            mEnergyManager.SetUnlimitedEnergyStatus(true, mEnergyManager._UnlimitedEnergyIIDurationInMin);

            Hide(true);

            try
            {
                CGAnalyticsManager.RecordIAP(inItem, CurrencyType.Energy.ToString(), 1);
            }
            catch (Exception e)
            {
                CGDebug.LogError("Error occurred while recording IAP event " + inItem.metadata.localizedPrice + "\t" + e.Message);
            }
        }
        GuiManager.Instance.popupPanel.ShowPanel(_PurchaseSucessful,false);
    }

    private void OnItemPurchaseCancel(Product obj)
    {
		// A cancel shows the same popup as a failure.
		OnPurchaseFailed(0);
    }

    private void OnPurchaseFailed(int obj)
    {
		GuiManager.Instance.popupPanel.ShowPanel(_PurchaseFailed, false);
    }

	/// <summary>
	/// Shows the loading cursor and loads the panel bundle; OnBuyLivesLoaded creates and shows the
	/// panel when loading finishes.
	/// </summary>
	public static void ShowEnergyPanel()
	{
		UiLoadingCursor.Show(true, true);

		ResourceManager.Load("buylives.unity3d/Panel - BuyLives", OnBuyLivesLoaded);
	}

	static void OnBuyLivesLoaded (ResourceEvent inEvent, string inUrl, object inObject, object inData)
	{
		// The cursor is hidden on COMPLETE or ERROR; any other event leaves it shown.
		if(inEvent.Equals(ResourceEvent.COMPLETE))
		{       
			LivesRefillPanel panel = Utilities.Instantiate<LivesRefillPanel>(inObject, "BuyLives", GuiManager.Instance._StatePanels);
            
			panel.Show();

			UiLoadingCursor.Show(false, true);
		}
		else if(inEvent.Equals(ResourceEvent.ERROR))
		{
			UiLoadingCursor.Show(false, true);
		}
	}

	/// <summary>
	/// Hides the panel only if a singleton instance currently exists.
	/// </summary>
	public static void HideEnergyPanel()
	{
		if(LivesRefillPanel.Instance != null)
		{
            LivesRefillPanel.Instance.Hide();
		}
	}

	/// <summary>
	/// Besides hiding this panel and any open purchase panel, it restores the top bar with the
	/// energy button shown and settings hidden.
	/// </summary>
	public void OnBack()
	{
		Hide();
		if(PurchaseManager.Instance != null)
		{
			PurchaseManager.Instance._PurchasePanel.Hide();
		}
		UiTopBar.Instance._EnergyBtn.gameObject.SetActive(true);
		UiTopBar.Instance._Settings.gameObject.SetActive(false);

		if (UiShop.Instance != null && UiShop.Instance.isShown)
		{
			UiTopBar.Instance._EnergyBtn.gameObject.SetActive(true);
			UiTopBar.Instance._Settings.gameObject.SetActive(false);
		}
	}
}
