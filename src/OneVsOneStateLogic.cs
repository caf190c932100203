/*
 * Lets the player pick an arena and join a one-vs-one tournament there. The match manager is
 * created on the first stage choice and reused afterwards. Init hooks the stage-selection and
 * new-match callbacks, a new-match click rejoins the last chosen arena, and DeInit unhooks the
 * new-match handler and tears the manager down.
 */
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
        // The new-match handler added here is removed in DeInit.
        UiOneVsOnePostMatch.OnNewMatchButtonClicked += OnNewMatchButtonClicked;
        // Assigned with = rather than +=, so it replaces any earlier stage-selection callback.
        UiStageSelection.OnStageSelection = OnStageSelection;
    }

    protected override void DeInit()
    {
        base.DeInit();
        UiOneVsOnePostMatch.OnNewMatchButtonClicked -= OnNewMatchButtonClicked;
        if (mOneVsOneManager != null)
        {
            mOneVsOneManager.DeInit();
        }
    }

    void OnStageSelection(CGMatchArenaSettings.CGMatchAreana arenaSelected)
    {
        if (mOneVsOneManager == null)
        {
            mOneVsOneManager = new GameObject("OneVsOneMatchManager").AddComponent<OneVsOneMatchManager>();
            mOneVsOneManager.Init();
        }
        // Friend notifications stay off while a tournament is joined; Init turns them back on.
        FriendManager.pCanShowNotification = false;
        // Kept so that a new-match click rejoins this same arena.
        mArenaSelected = arenaSelected;
        mOneVsOneManager.JoinTournament(mArenaSelected);
        UiStageSelection.HideStageSelection();
    }


    void OnNewMatchButtonClicked()
    {
        mOneVsOneManager.JoinTournament(mArenaSelected);
    }
}
