/*
 * Collects every PowerupSlot and MulliganPanel child on Awake and hooks each slot's button
 * collider to a click handler. That handler rebroadcasts presses through the static
 * OnPowerUpClicked event, passing the slot's type and price. Booster selection fills the slots in
 * order, starts passive boosters and repositions the booster table. In OnEnable a ScenarioLogic
 * swipe handler is subscribed, but only when a bottom base exists; it reveals and animates the
 * base the first time swipes are accepted, then unsubscribes itself. mCurrentPowerUpSlot remembers
 * the last pressed slot so UpdatePowerUpSlot can refresh just that one.
 */
using SelneRa.SoccerHeroes.Gameplay.Booster;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PowerUpPanel : GuiPanel
{
    public bool _isPanelOpen = false;

    private Dictionary<string, int> _priceDictionary;

    /// <summary>
    /// The button that was pressed
    /// </summary>
    private PowerupSlot mCurrentPowerUpSlot;

    /// <summary>
    /// Subscribe this delegate if you want to be notified when the powerup button is pressed.
    /// </summary>
    public static event Action<PowerupType, int> OnPowerUpClicked;

    public PowerupSlot[] _PowerUpSlots;

    public MulliganPanel[] _MulliganPanel;

    public UITable _BoosterPanel;

    public Anim3D _BottomBase;

    protected override void Awake()
    {
        // Passing true includes inactive children, so slots hidden at Awake still get click
        // listeners; the result replaces any array assigned in the inspector.
        _PowerUpSlots = gameObject.transform.GetComponentsInChildren<PowerupSlot>(true);

        _MulliganPanel = gameObject.transform.GetComponentsInChildren<MulliganPanel>(true);

        if (_PowerUpSlots != null && _PowerUpSlots.Length > 0)
        {
            for (int i = 0; i < _PowerUpSlots.Length; i++)
            {
                if (_PowerUpSlots[i].buttonCollider != null)
                {
                    // The listener sits on the collider's object, and OnPowerUpButtonClicked calls
                    // GetComponent<PowerupSlot> on that same object, so the lookup finds the slot
                    // only when the collider shares its GameObject.
                    UIEventListener.Get(_PowerUpSlots[i].buttonCollider.gameObject).onClickBegin += OnPowerUpButtonClicked;
                }
            }
        }
    }

    public void OnPowerupDisabled()
    {
        _BoosterPanel.DelayedReposition(null);
    }

    public void OnEnable()
    {
        if (_BottomBase != null)
        {
            _BottomBase.gameObject.SetActive(false);
            // The subscription happens only when _BottomBase is set, while OnDisable and Deinit
            // remove it unconditionally; removing a handler that was never added does nothing.
            ScenarioLogic.OnAcceptingSwipes += HandleAcceptingSwipes;
        }
    }

    public void OnDisable()
    {
        TogglePowerupPanelOpen(false);
        ScenarioLogic.OnAcceptingSwipes -= HandleAcceptingSwipes;
    }

    /// <summary>
    /// Invokes the OnPowerUpClicked action with the slots corresponding type to notify subscribers of a powerUpButton being pressed.
    /// </summary>
    private void OnPowerUpButtonClicked(GameObject go)
    {
        mCurrentPowerUpSlot = go.GetComponent<PowerupSlot>();

        // In the tutorial stage the click is forwarded with price 0 and no match-type or
        // active-powerup check.
        if (StageManager.currentStage == Stage.FTUE)
        {
            OnPowerUpClicked(mCurrentPowerUpSlot.type, 0);
        }
        else
        {
            // Outside the tutorial, Career, EVENT and Blitz matches forward the click only when
            // that powerup type is not already active, RealTimeMultiplayer forwards it always, and
            // any other match type drops it. The price sent is the slot's _Price, which
            // PowerupSlot sets to 0 when free charges exist.
            if ((!PowerupManager.PowerupIsActive(mCurrentPowerUpSlot.type) &&
                (StageManager.CurrentMatchType == MatchData.Type.Career ||
                StageManager.CurrentMatchType == MatchData.Type.EVENT ||
                StageManager.CurrentMatchType == MatchData.Type.Blitz)) ||
                StageManager.CurrentMatchType == MatchData.Type.RealTimeMultiplayer)
            {
                OnPowerUpClicked(mCurrentPowerUpSlot.type, mCurrentPowerUpSlot._Price);
            }
        }
    }

    public void UpdatePowerUpSlot()
    {
        // Stays null until the first button press, so this refreshes nothing before then.
        if (mCurrentPowerUpSlot != null)
        {
            mCurrentPowerUpSlot.UpdateUI();
        }
    }

    public void UpdateAllPowerUpSlots()
    {
        if (_PowerUpSlots != null && _PowerUpSlots.Length > 0)
        {
            for (int i = 0; i < _PowerUpSlots.Length; i++)
            {
                _PowerUpSlots[i].UpdateUI();
            }
        }

        if (_MulliganPanel != null && _MulliganPanel.Length > 0)
        {
            for (int i = 0; i < _MulliganPanel.Length; i++)
            {
                _MulliganPanel[i].UpdateUI();
            }
        }
    }

    /// <summary>
    /// Slots and boosters pair by index: with three slots and two boosters, slots 0 and 1 are bound
    /// and slot 2 gets null, which hides its parent. Boosters past the slot count are neither shown
    /// nor activated.
    /// </summary>
    public void UpdateAllPowerupSlots(List<BoosterRuleSet> selectedBoosters)
    {
        if (_PowerUpSlots != null && _PowerUpSlots.Length > 0)
        {
            for (int i = 0; i < _PowerUpSlots.Length; i++)
            {
                if (i < selectedBoosters.Count)
                {
                    _PowerUpSlots[i].UpdateUI(selectedBoosters[i]);
                    ActivatePassiveBoosters(selectedBoosters[i]);
                }
                else
                {
                    _PowerUpSlots[i].UpdateUI(null);
                }
            }
        }
        // Runs after slot parents were shown or hidden so the table lays out again around the
        // visible slots.
        _BoosterPanel.DelayedReposition(null);
    }

    private void ActivatePassiveBoosters(BoosterRuleSet inSelectedBooster)
    {
        // Only non-active (passive) boosters are started here; active ones are used through a
        // button press instead.
        if(inSelectedBooster != null && inSelectedBooster._IsActiveBooster == false)
        {
            PowerupManager.ActivatePassiveBooster(inSelectedBooster._Type);
        }
    }

    public void TogglePowerupPanelOpen(bool direction)
    {
    }

    public override void Show(bool animate = true)
    {
        base.Show(animate);
    }

    public void Deinit()
    {
        ScenarioLogic.OnAcceptingSwipes -= HandleAcceptingSwipes;
    }

    public void DisablePowerUpSlot()
    {
        for (int i = 0; i < _PowerUpSlots.Length; i++)
        {
            _PowerUpSlots[i].DisablePowerUpSlot();
        }
    }

    private void HandleAcceptingSwipes(bool accepting)
    {
        if (accepting)
        {
            _BottomBase.gameObject.SetActive(true);

            // iPhone X devices play the "XShow" clip; every other device plays the default
            // animation.
            if (MobileUtilities.IsIphoneX())
            {
                _BottomBase.Play("XShow");
            }
            else
            {
                _BottomBase.PlayDefaultAnim();
            }
            
            // Unsubscribing after the first accepting call means the base is revealed once per
            // enable.
            ScenarioLogic.OnAcceptingSwipes -= HandleAcceptingSwipes;
        }
    }
}
