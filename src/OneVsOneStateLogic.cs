using SelneRa;
using UnityEngine;

public class OneVsOneStateLogic : StateBase
{
    OneVsOneMatchManager mOneVsOneManager;
    CGMatchArenaSettings.CGMatchAreana mArenaSelected;

    protected override void OnAwake()
    {
        base.OnAwake();
    }

    protected override void Init()
    {
        base.Init();
        FriendManager.pCanShowNotification = true;
        // Uses += while line 23 assigns, so repeated Init calls stack extra new-match handlers but
        // keep one stage handler.
        UiOneVsOnePostMatch.OnNewMatchButtonClicked += OnNewMatchButtonClicked;
        UiStageSelection.OnStageSelection = OnStageSelection;
    }

    protected override void DeInit()
    {
        base.DeInit();
        if (mOneVsOneManager != null)
        {
            mOneVsOneManager.DeInit();
        }
    }

    void OnStageSelection(CGMatchArenaSettings.CGMatchAreana arenaSelected)
    {
        if (mOneVsOneManager == null)
        {
            // Created lazily once and reused across selections.
            mOneVsOneManager = new GameObject("OneVsOneMatchManager").AddComponent<OneVsOneMatchManager>();
            mOneVsOneManager.Init();
        }
        FriendManager.pCanShowNotification = false;
        mArenaSelected = arenaSelected;
        mOneVsOneManager.JoinTournament(mArenaSelected);
        UiStageSelection.HideStageSelection();
    }


    void OnNewMatchButtonClicked()
    {
        // Rejoins with the arena remembered by the last stage selection; this relies on
        // OnStageSelection having run first, since that is the only place the manager and arena
        // are set.
        mOneVsOneManager.JoinTournament(mArenaSelected);
    }
}
