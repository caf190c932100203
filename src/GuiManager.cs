/*
 * Acts as the scene's GUI hub: it registers itself as the singleton, initializes every GuiPanel in
 * the scene on Awake, and exposes static helpers that reach the panels through the singleton
 * instance. The main transition panel is reference counted, so nested show calls need as many hide
 * calls before it goes away, while the in-game transition panel is shown and hidden directly.
 * Connectivity changes from ConnectivityMonitor drive a no-internet message, shown as a popup on
 * the Startup level and on the transition panel elsewhere.
 */
using System;
using UnityEngine;
using System.Collections;
using SelneRa;

public class GuiManager : Singleton<GuiManager>
{
	public GameObject _Root;

	//-- Default Panels
	public PopupPanel popupPanel;
	public TutorialPanel tutorialPanel;
	public AchievementPanel achievementPanel;
	public EffectsPanel _EffectsPanel;
	public UiTransitionPanel _TransitionPanel;
    public DVTransitionPanel _InGameTransitionPanel;
    public VideoAdRewardPopup _VideoRewardPopupPanel;
    public LivesRefillPanel _BuyLivesPanel;
    public PurchaseConfirmationPanel purchaseConfirmationPanel;

	public Transform _OverlayPanels;
    public Transform _StatePanels;

    public Transform _iPhoneXScaler;

    public float _TransitionDeay = 0.8f;

	/// <summary>
	/// Number of ShowTransitionPanel calls not yet matched by a HideTransitionPanel; never goes
	/// below zero.
	/// </summary>
	private int mTransitionCallRefCount = 0;

    /// <summary>
    /// Static gate checked by ShowNoInternetPopUp and set through AllowNoInternetPopUp.
    /// </summary>
    private static bool mCanShowNoInternetPopup = true;

    /// <summary>
    /// True while the loading cursor or either transition panel is active; both panel fields must
    /// be assigned.
    /// </summary>
    public bool pProcessing
    {
        get
        {
            return UiLoadingCursor.IsActive() || _TransitionPanel.gameObject.activeSelf || _InGameTransitionPanel.gameObject.activeSelf;
        }
    }

    public PopupPanel Popup
    {
        get { return popupPanel; }
    }

    /// <summary>
    /// Marks that the current popup or transition message came from a connectivity loss, so coming
    /// back online only hides a popup this class opened.
    /// </summary>
    bool mShowingNoInternetPopup = false;

	public void ShowFeedbackLabel( GameObject parent, UILabel feedbackLabel, string text )
	{
		UILabel feedbackLabelClone = NGUITools.AddChild( parent, feedbackLabel.gameObject ).GetComponent<UILabel>();
		feedbackLabelClone.text = text;
		feedbackLabelClone.gameObject.SetActive(true);
		feedbackLabelClone.GetComponent<UILabel>().MakePixelPerfect();

		UITweener tween = feedbackLabelClone.GetComponent<UITweener>();
		// The handler is added as one-shot, so it is removed after the first finish, and removes
		// this clone only. The label prefab must carry a UITweener.
		EventDelegate.Add( tween.onFinished, () => OnTweenDone( feedbackLabelClone ), true );
	}

	public void ShowPurchaseConfirmation( string itemName, int cost, Action okCallback, Action cancelCallback = null, int yOffset = 0)
	{
        purchaseConfirmationPanel.ShowPanel( itemName, cost, okCallback, cancelCallback, yOffset );
	}

	public void CancelPurchaseConfirmation()
	{
		if( purchaseConfirmationPanel.isShown )
		{
			purchaseConfirmationPanel.Cancel();
		}
	}

	void OnTweenDone( UILabel feedbackLabelClone )
	{
		if( feedbackLabelClone != null ) {
			feedbackLabelClone.gameObject.SetActive( false );
			NGUITools.Destroy( feedbackLabelClone.gameObject );
		}
	}

	public static void HideTransitionPanel()
	{
		// Example: after two ShowTransitionPanel calls the count is 2; the first hide drops it to
		// 1 and leaves the panel up, and the second reaches 0 and plays the hide.
		if(Singleton<GuiManager>.Instance != null && Singleton<GuiManager>.Instance._TransitionPanel != null)
		{
			if(Singleton<GuiManager>.Instance.mTransitionCallRefCount > 0)
				{Singleton<GuiManager>.Instance.mTransitionCallRefCount--;}
			
			if(Singleton<GuiManager>.Instance.mTransitionCallRefCount <= 0)
			{
				Singleton<GuiManager>.Instance._TransitionPanel.Hide( true );
			}
		}
	}
    public static void HideInGameTransitionPanel()
    {
        if (Singleton<GuiManager>.Instance != null && Singleton<GuiManager>.Instance._InGameTransitionPanel != null)
        {
            Singleton<GuiManager>.Instance._InGameTransitionPanel.Hide(true);
        }
    }

	public static void HideTransitionPanel( float delay )
	{
			
		if(Singleton<GuiManager>.Instance != null && Singleton<GuiManager>.Instance._TransitionPanel != null)
		{
			// The coroutine runs on the singleton, so each delayed hide still consumes one count
			// after the wait.
			Singleton<GuiManager>.Instance.StartCoroutine(Singleton<GuiManager>.Instance.HideTransition(delay));
		}
	}

	/// <summary>
	/// Unknown status is ignored, and so is any change while a different popup is already on
	/// screen, which is left in place rather than replaced.
	/// </summary>
	void OnInternetStatusChanged( SelneRa.ConnectivityMonitor.Status newStatus )
	{
		// Don't show the no internet status for unknown
		if( newStatus == SelneRa.ConnectivityMonitor.Status.Unknown || ( !mShowingNoInternetPopup && popupPanel != null && popupPanel.gameObject.activeSelf ) ) return;

		bool isOnlineStatus = newStatus == SelneRa.ConnectivityMonitor.Status.Online;
		
		if( !isOnlineStatus )
		{
			mShowingNoInternetPopup = true;
			Debug.Log( "GuiManager: OnInternetStatusChanged : " + newStatus + ", Showing no internet msg" );
			GuiManager.ShowNoInternetPopUp( null, false, false );
		}
		else
		{ 
			if(ResourceManager.pCurrentLevel == "Startup") 
			{
				if( popupPanel != null && mShowingNoInternetPopup) popupPanel.Hide( true );
			} 
			else  
			{
				// Outside Startup the transition panel is hidden directly, without touching the
				// reference count.
				Singleton<GuiManager>.Instance._TransitionPanel.Hide(true);
			}

			mShowingNoInternetPopup = false;
			Debug.Log("GuiManager: Internet state changed " + newStatus);
		}
	}

	public static void AllowNoInternetPopUp(bool state)
	{
		mCanShowNoInternetPopup = state;
	}

	public static void ShowTransitionPanel( string transitionTextKey = "loading", UiTransitionPanel.TextPriority priority = UiTransitionPanel.TextPriority.Overridable, bool isVisible = true  )
	{
		if(Singleton<GuiManager>.Instance != null && Singleton<GuiManager>.Instance._TransitionPanel != null)
		{
			Singleton<GuiManager>.Instance._TransitionPanel.ShowTransition( transitionTextKey, priority, string.Empty, string.Empty, isVisible );
			Singleton<GuiManager>.Instance.mTransitionCallRefCount++;
		}
	}

    public static void ShowInGameTransitionPanel(Action onTweenInComplete = null)
    {
        if (Singleton<GuiManager>.Instance != null && Singleton<GuiManager>.Instance._InGameTransitionPanel != null)
        {
            // The callback is reset before adding, so only the latest caller is notified when the
            // in animation finishes.
            Singleton<GuiManager>.Instance._InGameTransitionPanel.OnAnimationInComplete = null;
            Singleton<GuiManager>.Instance._InGameTransitionPanel.OnAnimationInComplete += onTweenInComplete;
            Singleton<GuiManager>.Instance._InGameTransitionPanel.Show();
        }
    }
    
	public static void ShowNoInternetPopUp( Action inOkayClicked = null, bool showOk = true, bool showBtns = true)
	{
		if(!mCanShowNoInternetPopup) return;
        
        // On the Startup level the message is a popup; elsewhere it is shown on the transition
        // panel with a retry text.
        if(ResourceManager.pCurrentLevel == "Startup")
        {
            PopupData data = new PopupData();
            data.showOk = showOk;
            data.title = "no_internet";
            data.message = "no_net_desc";
            if( inOkayClicked != null ) data.onOkayClicked = inOkayClicked;
            if( showBtns) Singleton<GuiManager>.Instance.popupPanel.ShowPanel( data );
            else if( Singleton<GuiManager>.Instance.popupPanel != null ) Singleton<GuiManager>.Instance.popupPanel.ShowPanel( data );
        }
        else if(Singleton<GuiManager>.Instance._TransitionPanel != null)
        {
            Singleton<GuiManager>.Instance._TransitionPanel.ShowTransition("dialog_photon_connection_retry_inprogress_message", UiTransitionPanel.TextPriority.Overridable, "no_internet", "no_net_desc");
        }
	}
	
	public static void ShowConnectedToFBMessage()
	{
		// The PlayerPrefs key makes this run once per device; if the reward flag is not yet set,
		// the flag is set and RewardPopupPanel is shown instead of the success message.
		if (PlayerPrefs.HasKey("FB_Linked")) return;
		
		PlayerPrefs.SetInt("FB_Linked",0);
		
		if (UserData.pInstance.FBConnectRewarded == true)
		{
			Singleton<GuiManager>.Instance.popupPanel.ShowPanel(Localization.Get("fb_conn_success"), Localization.Get("ok"), null, string.Empty, null, false, false, true, null, false, Localization.Get("fb_connect"));
		}
		else
		{
			UserData.pInstance.FBConnectRewarded = true;
            RewardPopupPanel.Show();
		}
	}
	
	public static void PlayTweenArray(UITweener[] tweensToPlay)
	{
		foreach(UITweener tween in tweensToPlay)
		{
			// Each tween restarts from its start values before being enabled, so a replay doesn't
			// continue from where it stopped.
			tween.ResetToBeginning();
			tween.enabled = true;
		}			
	}

    #region Event Functions
    void Awake()
    {
        RegisterSingleton(this);

        // Init all panels
        GuiPanel[] panels = FindObjectsOfType(typeof(GuiPanel)) as GuiPanel[];
        // Every GuiPanel object present in the scene at Awake is initialized here; the popup,
        // tutorial and achievement panels then get their own init calls.
        foreach (GuiPanel panel in panels)
        {
            panel.Init();
        }

        if ( popupPanel != null ) popupPanel.Init();
        if (tutorialPanel != null) tutorialPanel.InitTutorialPanel();
		if (achievementPanel != null) achievementPanel.InitAchievementPanel();
    }

    void Start()
    {
        ConnectivityMonitor.AddListener( OnInternetStatusChanged );
    }
    
    void OnDestroy()
    {
        ConnectivityMonitor.RemoveListener( OnInternetStatusChanged );
    }

    void Update()
    {
        if ( popupPanel != null )
        {
            // CheckForPopup runs every frame while a popup panel is assigned.
            popupPanel.CheckForPopup();
        }
    }
	#endregion
	
	private IEnumerator HideTransition(float delay)
	{
		// Scaled time, so the wait stretches or stalls with Time.timeScale.
		yield return new WaitForSeconds(delay);
		HideTransitionPanel();
	}

    public IEnumerator UnblockClickAfterDelay( float delay )
    {
        // Realtime wait, so clicks are unblocked even while Time.timeScale is zero.
        yield return new WaitForSecondsRealtime( delay );
        UIButton.pBlockEvents = false;
        UIToggle.pBlockEvents = false;
    }
}
