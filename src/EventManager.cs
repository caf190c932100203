/*
 * Runs a timed special event: it loads event data from an XML file and uses server time to decide
 * whether the event window is open. It then takes the player from the event button through the
 * entry panel, bundle downloads, the event map and the pre-level panel into gameplay. Start
 * registers the singleton, asks for the global rank, loads the data and subscribes to data
 * updates, state changes and Facebook login. mEventData is shared by the availability check, the
 * timer, the reset and the bundle check, and stays null until the XML loads. Bundle downloads feed
 * a progress dictionary that the entry panel displays.
 */
using SelneRa;
using SelneRa.Notifications;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

//To manage Events
public class EventManager : Singleton<EventManager>
{
	/// <summary>
	/// Pre Level UI for Career Modes (Common for all career modes - unless specified)
	/// </summary>
    public PreLevelPanel _PreLevelUI; 
    public GameObject _EventButton;
    public EventEntryPanel _EntryPanel;

    
    /// <summary>
    /// Raised by Update when dailyLBReset first reaches zero; nothing in this class sets it back to
    /// false.
    /// </summary>
    public static bool pResetEvents;

    // Whether to show spinner.
    public bool pShowSpinner;

	/// <summary>
	/// PostEventsScore appends the event progress index to this prefix, so index 2 posts to
	/// "special_mission_lb_2".
	/// </summary>
	public const string LevelLBName = "special_mission_lb_";
	public const string GlobalLBName = "special_mission_lb_overall";
	/// <summary>
	/// SpinCountKey, CheckPointReached, EventParticipate and EventCompleted are UserData keys, and
	/// ResetEventsData removes them; EventParticipate also limits the specialEventPlayed analytics
	/// event to one send.
	/// </summary>
	public const string SpinCountKey = "SpinCount";
	public const string CheckPointReached = "CheckPointReachedKey";
	public const string EventParticipate = "EventParticipate";
	public const string EventCompleted = "EventCompleted";
	/// <summary>
	/// EntryPanelKey, EnteredInEvent and SetLocalNotifications are PlayerPrefs keys; EnteredInEvent
	/// is set when the event UI opens and lets later clicks skip the entry panel.
	/// </summary>
	public const string EntryPanelKey = "EventEntryPanel";
	public const string EnteredInEvent = "EneterInEvent";
	public const string SetLocalNotifications = "EventsLocalNotifSet";

    public UILabel _RankLabel;
    public UILabel _GlobalTimerLabel;

	/// <summary>
	/// Completed downloads since the last IsBundlesReady call; the map opens when this equals the
	/// number of pending bundles.
	/// </summary>
	private int mBundlesDownloaded;
    /// <summary>
    /// Keeps request order so AbortBundlesLoad can kill the entries past the completed count.
    /// </summary>
    private List<string> mTotalBundlesToDownload = new List<string>();

	/// <summary>
	/// Seconds; set by UpdateTimer and decremented once per elapsed second in Update.
	/// </summary>
	private long mTimeRemaining; // Total time left till the event is over
	private float mElapsedTime;

	/// <summary>
	/// Stays -1 until a rank request replies; a reply that fails to parse leaves TryParse's 0 here.
	/// </summary>
	private int mRank = -1;
    public int pRank { get { return mRank; } }

	/// <summary>
	/// Latch so pResetEvents is raised once per reset; it clears when dailyLBReset is positive
	/// again.
	/// </summary>
	private bool mResetingLBTimer;
	/// <summary>
	/// Score posts still awaiting a reply; -1 until PostEventsScore first runs.
	/// </summary>
	private int mScoreCallCount = -1;
	private EventMapPanel mEventMapPanel;
	/// <summary>
	/// Maps each pending bundle file name to a download fraction from 0 to 1; entries are updated
	/// under the name the load callback reports.
	/// </summary>
	private Dictionary<string, float> mAssetsProgressObserver = new Dictionary<string, float> ();
	/// <summary>
	/// Blocks a second pre-level panel load while one is in flight; cleared on load error or when
	/// the panel tweens out.
	/// </summary>
	private bool mIsLoadingPreLevelUI;
	private SelneRa.EventData mEventData;
	/// <summary>
	/// Consecutive failed rank requests; RetryUserRank resets it after the third.
	/// </summary>
	private int mRetries;


    public SelneRa.EventData pEventData { get { return mEventData; } }

    void Start()
    {
		// Registered first so calls through EventManager.Instance, such as in OnDailySpinUILoaded,
		// reach this object.
		RegisterSingleton(this);

		// Passing "League" only triggers GetUserRank.
		HandleOnGroupKilled ("League"); // Make sure the rank is shown

        LoadEvents("event_data.xml");

		// Later updates of the data file reload it through the same OnEventDataLoaded path.
		UpdateManager.AddUpdateListener ("event_data.xml", OnUpdateAvailableEvents);

		// Register for events
		UpdateManager.AddUpdateListener ("dailyspinpanel.unity3d", null);
		UpdateManager.AddUpdateListener ("eventwinpanel.unity3d", null);
		UpdateManager.AddUpdateListener ("eventui.unity3d", null);
		UpdateManager.AddUpdateListener ("japan.unity3d", null);
		UpdateManager.AddUpdateListener ("eventfriendlb.unity3d", null);
		UpdateManager.AddUpdateListener ("eventinfopanel.unity3d", null);

		// Every state change re-runs CheckForAvailability, so the event button follows the current
		// server time.
		BullyFSM.pInstance.OnStateChange += HandleOnChangeState;

		// Subscribes only while logged out; OnFBLogin unsubscribes on its first call.
		if (!SelneRa.Facebook.FacebookManager.pIsLoggedIn && SelneRa.Facebook.FacebookManager.Instance != null) {
			SelneRa.Facebook.FacebookManager.Instance.OnLogin += OnFBLogin;
		}
	}



	void OnFBLogin (bool inLoggedIn)
	{
		SelneRa.Facebook.FacebookManager.Instance.OnLogin -= OnFBLogin;

		if(inLoggedIn){
			PostEventsScore ();
		}
	}

	/// <summary>
	/// For each progress entry with a positive high score, posts that score to its level board and
	/// removes the user's entry there by unique ID. It then removes the user from the overall board
	/// and posts the summed score. Offline, nothing is sent and the counter stays 0.
	/// </summary>
	private void PostEventsScore(){
		mScoreCallCount = 0;

		if(ConnectivityMonitor.pIsInternetAvailable){
			List<MatchInfo> eventList = UserData.pInstance.pEventProgress;

			int totalScore = 0;

			for (int i = 0; i < eventList.Count; i++) {
				if(eventList[i].highScore > 0){
					mScoreCallCount++;
					WSLeague.PostToGlobalLeaderboard(OnScorePosted,LevelLBName+i,(int)eventList[i].highScore,0,0);
					WSLeague.RemoveUserFromleaderboard(OnRemoveUserFromleaderboard, LevelLBName+i, Utilities.GetUniqueID());
					totalScore += (int)eventList[i].highScore;
				}
			}

			WSLeague.RemoveUserFromleaderboard(OnRemoveUserFromleaderboard, GlobalLBName, Utilities.GetUniqueID());

			if(totalScore > 0){
				mScoreCallCount++;
				// The overall score is the sum of every positive level high score, each cast to
				// int; with highs of 120 and 80 it posts 200.
				WSLeague.PostToGlobalLeaderboardSafeOff(OnScorePosted,GlobalLBName,totalScore,eventList.Count,0,0);
			}
		}
	}

	/// <summary>
	/// Both completion and error count as a finished post.
	/// </summary>
	private void OnScorePosted(WebServiceEvent inEvent, string inData, object inUserData){
		if(inEvent == WebServiceEvent.COMPLETE || inEvent == WebServiceEvent.ERROR){
			mScoreCallCount--;
		}
	}

	private void OnRemoveUserFromleaderboard(WebServiceEvent inEvent, string inData, object inUserData){
		if(inEvent == WebServiceEvent.COMPLETE){
		}
	}

    private void HandleOnChangeState()
    {
        CheckForAvailability();
    }

    private void HandleOnGroupKilled(string inGroup)
    {
        if (inGroup == "League")
        {
            GetUserRank();
        }
    }
    
	// Gets the user's rank from global LB
	public void GetUserRank()
	{
		if (ConnectivityMonitor.pIsInternetAvailable) 
		{
			WSLeague.GetGlobalLeaderboardRank(OnGetUserRank,GlobalLBName);
		}
	}

	private void OnGetUserRank(WebServiceEvent inEvent, string inData, object inUserData)
    {
        if (inEvent == WebServiceEvent.COMPLETE)
        {
			// A non-numeric reply is treated like a failed request.
			if(!int.TryParse(inData, out mRank)){
				RetryUserRank();
			}
			else{
				mRetries = 0;
				if(_RankLabel != null){
					// The en-US "N0" format adds group separators, so rank 12345 shows as "#
					// 12,345".
					_RankLabel.text = "# " + mRank.ToString ("N0", System.Globalization.CultureInfo.CreateSpecificCulture ("en-US"));
				}
			}
        }
		else if(inEvent == WebServiceEvent.ERROR){
			RetryUserRank();
		}
    }

	/// <summary>
	/// Failures one and two retry, which leaves mRetries at 1 and 2. The third failure raises it to
	/// 3, zeroes it and clears stored event progress. A retry sends nothing while offline.
	/// </summary>
	private void RetryUserRank(){

		mRetries++;

		if(mRetries < 3){
			GetUserRank();
		}
		else{
			mRetries = 0;
			ResetEventsData();
		}
	}

	private void OnUpdateAvailableEvents(string fileName)
	{
		LoadEvents(fileName);
	}

	private void LoadEvents(string fileName)
	{
		ResourceManager.Load(fileName, OnEventDataLoaded, ResourceManager.ResourceType.Text,userData:null,forceOldFallback:true);
	}

	/// <summary>
	/// A deserialization failure only logs, so the previous mEventData stays and UpdateTimer is not
	/// called.
	/// </summary>
	private void OnEventDataLoaded(ResourceEvent inEvent, string inURL, object inObject, object inUserdata){
		if (inEvent == ResourceEvent.COMPLETE)
        {
			try{
				mEventData = Utilities.DeserializeFromXml<SelneRa.EventData>((string)inObject, inURL, true);
				UpdateTimer();
			}
			catch(Exception e){
				Debug.LogError("Failed to deserealize EventData : " + e.Message);
			}
        }
	}

	void OnApplicationFocus(bool inFocus)
	{
		if (inFocus) 
		{
			// Regaining focus cancels both event notifications; the IDs come from config, with
			// defaults of 3 and 7.
			LocalNotifications.CancelLocalNotification(GameDataConfig.GetInt("SpecialEventResetID",3));
			LocalNotifications.CancelLocalNotification(GameDataConfig.GetInt("EventsPreResetNotifyID" , 7));
		}
	}

	/// <summary>
	/// The start time is inclusive and the end time exclusive, with both parsed on a 12-hour clock
	/// with AM/PM. With no data loaded, it returns false and changes no UI. A time string that
	/// doesn't match the format makes ParseExact throw out of this method.
	/// </summary>
	public bool CheckForAvailability()
	{
		bool isEventAvailable = false;

		if(mEventData != null){
			DateTime eventStartTime = DateTime.ParseExact(mEventData._StartTime.Trim(), "MM/dd/yyyy hh:mm tt",CultureInfo.InvariantCulture);
			DateTime eventEndTime = DateTime.ParseExact(mEventData._EndTime.Trim(), "MM/dd/yyyy hh:mm tt",CultureInfo.InvariantCulture);
			
			if(ServerTime.pCurrentTime >= eventStartTime && ServerTime.pCurrentTime < eventEndTime){
				isEventAvailable = true;
			}
			else{
				isEventAvailable = false;
			}
			
			_EventButton.SetActive(isEventAvailable);
			UpdateGrid();
		}

		return isEventAvailable;
	}

	private void UpdateGrid(){
	}

	/// <summary>
	/// Stores whole seconds to the end; an end two hours past server time gives 7200. When the
	/// event isn't open, mTimeRemaining keeps its old value.
	/// </summary>
	private void UpdateTimer(){
		
		if(CheckForAvailability()){
			DateTime eventEndTime = DateTime.ParseExact(mEventData._EndTime.Trim(), "MM/dd/yyyy hh:mm tt",CultureInfo.InvariantCulture);
			mTimeRemaining = (long)(eventEndTime - ServerTime.pCurrentTime).TotalSeconds;
		}
	}

	void Update(){

		// Any fraction above one second is dropped when mElapsedTime resets, so a 1.2-second frame
		// still ticks once.
		mElapsedTime += Time.deltaTime;

		if(mTimeRemaining > 0 && mElapsedTime >= 1){
			
			mTimeRemaining--;

			if (_GlobalTimerLabel != null) 
			{
				// The label is formatted from the guest data's dailyLBReset value.
				_GlobalTimerLabel.text = TimeUtilities.GetTimerString(ServerTime.pGuestData.dailyLBReset);
			}

			// Hides the button the moment the countdown runs out.
			if(mTimeRemaining <= 0){
				_EventButton.SetActive(false);
				UpdateGrid();
			}

			mElapsedTime = 0;
		}

		if (ServerTime.pGuestData != null) 
		{
			// Edge detection: pResetEvents is raised only on the first frame dailyLBReset is zero
			// or below.
			if (ServerTime.pGuestData.dailyLBReset > 0) 
			{
				mResetingLBTimer = false;
			} 
			else if (!mResetingLBTimer) 
			{
				mResetingLBTimer = true;
				pResetEvents = true;
			}
		}
	}

	/// <summary>
	/// Runs only when some event progress exists. It removes the event keys, progress and each
	/// sector reward's key, using SubItem when set and otherwise Item.ToString(). It saves both
	/// stores at the end.
	/// </summary>
	public void ResetEventsData(){

		if (UserData.pInstance.pEventProgress.Count > 0) 
		{
			UserData.RemoveKey(EventCompleted);
			UserData.RemoveKey(EventParticipate);
			UserData.RemoveKey(CheckPointReached);
			UserData.RemoveKey(SpinCountKey);
			UserData.ResetEventProgress ();

			PlayerPrefs.DeleteKey (EnteredInEvent);
			PlayerPrefs.DeleteKey (SetLocalNotifications);
			PlayerPrefs.DeleteKey (EntryPanelKey);

			if (pEventData != null && pEventData.SectorData != null && pEventData.SectorData.Count > 0) {
				foreach (SelneRa.SectorData sector in pEventData.SectorData) {
					if(sector.reward != null){
						if(string.IsNullOrEmpty(sector.reward.SubItem)){
							if(UserData.HasKey(sector.reward.Item.ToString())){
								UserData.RemoveKey(sector.reward.Item.ToString());
							}
						}
						else{
							if(UserData.HasKey(sector.reward.SubItem)){
								UserData.RemoveKey(sector.reward.SubItem);
							}
						}
					}
				}
			}

			PlayerPrefs.Save ();
			UserData.Save();
		}
	}

    /// <summary>
    /// Set true by ShowEventUI; nothing in this class clears it.
    /// </summary>
    public static bool pIsEventOpened = false;
	/// <summary>
	/// The no-internet popup appears when offline and also when the event window is closed. The
	/// first entry shows the entry panel, and later entries go straight to play.
	/// </summary>
	public void HandleOnEventClicked(){
		if (ConnectivityMonitor.pIsInternetAvailable && CheckForAvailability()) {
			GuiSingleton<UiTopBar>.Instance.Hide (true);
			GuiSingleton<UiBottomBar>.Instance.Hide (true);
			GuiSingleton<UiDVMainMenu>.Instance.Hide (true);
			
			if (mEventData != null) {
				if (!PlayerPrefs.HasKey (EnteredInEvent)) {
					_EntryPanel.ShowEntryPanel (OnPlaybuttonClicked, OnCloseButtonClicked);
				} else {
					OnPlaybuttonClicked ();
				}
			}
		} else {
			GuiManager.ShowNoInternetPopUp(null,true,true);
		}
	}

	/// <summary>
	/// Always shows the entry panel and, unlike HandleOnEventClicked, leaves the menu bars visible.
	/// </summary>
	public void ShowEventryPanel(){
		if (ConnectivityMonitor.pIsInternetAvailable && CheckForAvailability()) {
			if (mEventData != null) {
				_EntryPanel.ShowEntryPanel (OnPlaybuttonClicked, OnCloseButtonClicked);
			}
		} else {
			GuiManager.ShowNoInternetPopUp(null,true,true);
		}
	}

	/// <summary>
	/// When bundles are missing, IsBundlesReady starts their downloads and the map opens later from
	/// OnEventBundleLoadEvent. The event-icon tutorial is marked complete either way.
	/// </summary>
	public void OnPlaybuttonClicked(){

		GuiSingleton<UiTopBar>.Instance.Hide(true);			
		GuiSingleton<UiBottomBar>.Instance.Hide(true);			
		GuiSingleton<UiDVMainMenu>.Instance.Hide(true);			

		if (IsBundlesReady())
		{
			ShowEventUI();
		}

		if (!TutorialManager.Instance.IsTutorialComplete ("TutorialEventIcon")) {
			Data.Persistent.MarkTutorialComplete("TutorialEventIcon");
			Data.Instance.Save();
		}
	}

	/// <summary>
	/// Restores the main menu and top bar and kills downloads still pending.
	/// </summary>
	void OnCloseButtonClicked(){
		GuiSingleton<UiDVMainMenu>.Instance.Show(true);			
		GuiSingleton<UiTopBar>.Instance.Show(true);

		AbortBundlesLoad();
	}

	#region Map - Related code

	/// <summary>
	/// Stores the chosen match index first. The prefab is loaded once when the flag requires it;
	/// otherwise an existing panel is shown.
	/// </summary>
	void HandleOnMatchPressed (int inIdx)
	{
		if (!ConnectivityMonitor.pIsInternetAvailable) 
		{
			GuiManager.ShowNoInternetPopUp (OnNoInternetPopupOkClick, true, true);
			return;
		}

		StageManager.currentMatch = inIdx;
		if (CareerMapPanel.pShowPreLevelUI && (_PreLevelUI == null) && !mIsLoadingPreLevelUI) 
		{
			mIsLoadingPreLevelUI = true;
			ResourceManager.Load ("prelevelpanel.unity3d/Panel - PreLevelUI-DV", OnPreLevelUILoaded, ResourceManager.ResourceType.Object,userData:null,forceOldFallback:true);
		}
		else
		{
			InitPreLevelPanel ();
		}
	}

	void OnNoInternetPopupOkClick(){
		if (mEventMapPanel != null) 
		{
			mEventMapPanel.HandleOnClose ();
		}
	}

	/// <summary>
	/// The loading flag stays set after success and clears only when the panel tweens out.
	/// </summary>
	void OnPreLevelUILoaded (SelneRa.ResourceEvent inEvent, string inUrl, object inObj, object inData)
	{
		if (inEvent.Equals (ResourceEvent.COMPLETE)) {
			_PreLevelUI = Utilities.Instantiate<PreLevelPanel>(inObj,"PreLevelPanel" , Singleton<GuiManager>.Instance._StatePanels);
			_PreLevelUI.OnPlayPressed += HandleOnPlayPressed;
			_PreLevelUI.OnClosePressed += HandleOnClosePressed;
			_PreLevelUI.OnTweenOutComplete += HandleOnTweenOutComplete;
			InitPreLevelPanel ();
		}
		else if(inEvent == ResourceEvent.ERROR){
			mIsLoadingPreLevelUI = false;
		}
	}

	void HandleOnClosePressed ()
	{
	}

	/// <summary>
	/// Hides the map and shows the loading transition. After the transition delay it starts
	/// LoadGame, then sets the notification flag.
	/// </summary>
	void HandleOnPlayPressed ()
	{
		if (mEventMapPanel != null)
		{
			mEventMapPanel.Hide(true);
		}

		if (Singleton<GuiManager>.Instance != null) 
		{
			GuiManager.ShowTransitionPanel("loading", UiTransitionPanel.TextPriority.Overridable, true);
			StartCoroutine(HandleOnTweenInComplete(Singleton<GuiManager>.Instance._TransitionDeay));
		} 
		else 
		{
			StartCoroutine(HandleOnTweenInComplete(0.0f));
		}

		ScheduleEventNotification ();
	}
	
	void HandleOnTweenOutComplete ()
	{
		mIsLoadingPreLevelUI = false;
	}

	void InitPreLevelPanel ()
	{
		if (_PreLevelUI != null && !_PreLevelUI.isShown) {
			_PreLevelUI.Show(true);
		}
	}

	/// <summary>
	/// LoadGame adds another 0.3 seconds, so with a 0.5-second delay the state changes about 0.8
	/// seconds after Play.
	/// </summary>
	IEnumerator HandleOnTweenInComplete (float inDelay)
	{
		yield return new WaitForSeconds (inDelay);

		StartCoroutine (LoadGame ());
	}

	IEnumerator LoadGame ()
	{
		yield return new WaitForSeconds (0.3f);

        UiLoadingCursor.Show(false, true);

		// Sends specialEventPlayed with no parameters on the first play, then saves the flag until
		// ResetEventsData removes it.
		if(UserData.GetInt(EventParticipate, 0) == 0){
			Dictionary<string, object> eventsMap = new Dictionary<string, object>();
			CGAnalyticsManager.SendCustomEvent ("specialEventPlayed", eventsMap);
		
			UserData.AddData(EventParticipate,1);
			UserData.Save();
		}

        // This state change also reaches HandleOnChangeState, which rechecks availability.
        BullyFSM.pInstance.ChangeState("Single Player");
	}

	#endregion

	#region Spinner - Related code

    public void OnSpinnedClicked()
    {

    }

    /// <summary>
    /// Clears pShowSpinner and places the spinner under the state panels at the local origin with
    /// unit scale.
    /// </summary>
    void OnDailySpinUILoaded(SelneRa.ResourceEvent inEvent, string inUrl, object inObj, object inData)
    {
        if (inEvent.Equals(ResourceEvent.COMPLETE))
        {
            EventManager.Instance.pShowSpinner = false;
            GameObject dailySpinnerObj = GameObject.Instantiate((GameObject)inObj);
            dailySpinnerObj.transform.parent = GuiManager.Instance._StatePanels;
            dailySpinnerObj.transform.localPosition = Vector3.zero;
            dailySpinnerObj.transform.localScale = Vector3.one;
        }
    }



	#endregion

	#region Event winning - Related code / not used for now

    public void ShowWinPanel(string inItemWon)
    {

    }

    void OnWinPanelLoaded(SelneRa.ResourceEvent inEvent, string inUrl, object inObject, object inData)
    {

    }

	#endregion

	#region Event bundles - Related code

    /// <summary>
    /// The observer, download list and counter are rebuilt on each call, so each call requests
    /// again every bundle that is still missing. It returns true and hides the entry panel only
    /// when nothing needs downloading.
    /// </summary>
    bool IsBundlesReady()
    {
		CGDebug.Log("[EventManager] - checking whether bundles are ready ");

		if(mEventData == null){
			Debug.LogError ("[EventManager] - Bundles list is not ready since mEventData is null");
			return false;
		}

        // The observer, download list and counter are rebuilt on each check, so only bundles that
        // are neither cached nor shipped count as pending.
        mAssetsProgressObserver.Clear();
        mTotalBundlesToDownload.Clear();
        mBundlesDownloaded = 0;
		if (mEventData.BundlesInUse != null) 
		{
			CGDebug.Log("[EventManager] - entering for loop with bundles count - "+ mEventData.BundlesInUse.Length);
            for (int i = 0; i < mEventData.BundlesInUse.Length; i++)
            {
                // Names in BundlesInUse have no extension; "japan" becomes "japan.unity3d".
                string bundleName = mEventData.BundlesInUse[i] + ".unity3d";
				CGDebug.Log("[EventManager] - IsCached?"+ ResourceManager.IsCached(bundleName, ResourceManager.GetResourceType(bundleName))+"- IsShippedwithApp - "+ ResourceManager.IsShippedWithApp(bundleName));
				if(!ResourceManager.IsCached(bundleName, ResourceManager.GetResourceType(bundleName))  && !ResourceManager.IsShippedWithApp(bundleName)){
                    mAssetsProgressObserver.Add(bundleName, 0.0f);
                    mTotalBundlesToDownload.Add(bundleName);
					CGDebug.Log("[EventManager] - Initiated loading the bundle "+ bundleName);                    
					ResourceManager.Load (bundleName, OnEventBundleLoadEvent, ResourceManager.ResourceType.Object,userData:null,forceOldFallback:true);
				}
			}
		}

        if (mAssetsProgressObserver.Count == 0)
        {
            _EntryPanel.Hide(true);
            return true;
        }

        _EntryPanel.SetAssetLoadProgress(mAssetsProgressObserver);
		CGDebug.Log("[EventManager] - Bundles are not ready");
        return false;    
    }

    void ShowEventUI()
    {
        pIsEventOpened = true;
        StageManager.CurrentMatchType = MatchData.Type.EVENT;
        StageManager.shouldIntroduceStage = true;
        StageManager.currentStage = Stage.JAPAN;
        StageManager.CurrentStageMatchInfo = PlayerIOManager.Database.GetStageData();
        QuestManager.Instance.HandleOnLevelReady("mainscene");
        PlayerPrefs.SetInt(EnteredInEvent, 1);
        UserData.Save();
        if (mEventMapPanel == null)
        {
            ResourceManager.Load("eventui.unity3d/Panel - EventMap", OnEventMapReady, ResourceManager.ResourceType.Object,userData:null,forceOldFallback:true);
        }
        else
        {
            mEventMapPanel.Show(true);
        }
    }

    void OnEventMapReady(ResourceEvent inEvent, string inURL, object inObject, object inUserData)
    {
        if (inEvent == ResourceEvent.COMPLETE)
        {
            GameObject mapPanel = GameObject.Instantiate(inObject as GameObject);
            mEventMapPanel = mapPanel.GetComponent<EventMapPanel>();
            mEventMapPanel.Show(true);
            mEventMapPanel.OnMatchButtonPressed += HandleOnMatchPressed;
            mapPanel.transform.parent = GuiManager.Instance._StatePanels;
            mapPanel.transform.localScale = Vector3.one;
            mapPanel.transform.localPosition = Vector3.zero;
        }
		else if(inEvent == ResourceEvent.ERROR){
			CGDebug.LogError("[EventManager] - Failed to load the event map "+ inURL);
		}
    }

	/// <summary>
	/// Completion counts the bundle, caches it and marks it at 1.0; with three pending, the map
	/// opens on the third completion. A progress event carries its fraction as a float in inObject.
	/// An error only logs, without counting or changing shown progress.
	/// </summary>
	void OnEventBundleLoadEvent(ResourceEvent inEvent, string inURL, object inObject, object inUserData){

		if (inEvent == ResourceEvent.COMPLETE) {
			mBundlesDownloaded++;
			ResourceManager.CacheBundle(inURL);
			CGDebug.Log("[EventManager] - OnEventBundleLoadEvent "+inURL+" - Pending bundles count"+mBundlesDownloaded);
            mAssetsProgressObserver[inURL] = 1.0f;
            _EntryPanel.SetAssetLoadProgress(mAssetsProgressObserver);
			if(mBundlesDownloaded == mAssetsProgressObserver.Count){
				ShowEventUI();
			}
		}

        else if (inEvent == ResourceEvent.PROGRESS)
        {
			float progressVal = (float)inObject;
            mAssetsProgressObserver[inURL] = progressVal;
            _EntryPanel.SetAssetLoadProgress(mAssetsProgressObserver);
        }

		else if(inEvent == ResourceEvent.ERROR){
			CGDebug.LogError("[EventManager] - Failed to load the bundle "+inURL);
		}
	}

	/// <summary>
	/// Kills from index mBundlesDownloaded onward; with four requested and one done, it kills
	/// entries 1 to 3.
	/// </summary>
	void AbortBundlesLoad(){
		CGDebug.Log("[EventManager] - Aborting Bundles load"+mBundlesDownloaded+"\t"+mTotalBundlesToDownload.Count);
		for (int i = mBundlesDownloaded; i < mTotalBundlesToDownload.Count; i++) {
			string bundle = mTotalBundlesToDownload[i];
			CGDebug.Log("[Event Manager] - Killing the download URL"+bundle);
			ResourceManager.Kill(bundle);
		}
	}

	#endregion

	#region Notifications - Related Code

	/// <summary>
	/// Only stores the SetLocalNotifications flag, which ResetEventsData deletes.
	/// </summary>
	private void ScheduleEventNotification(){
		PlayerPrefs.SetInt (SetLocalNotifications,1);

		PlayerPrefs.Save ();
	}

	#endregion
}
