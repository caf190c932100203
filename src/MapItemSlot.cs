/*
 * Shows one stage on the map. SetItemSlot must run before UpdateSlot, which otherwise writes
 * nothing.
 */
using System;
using UnityEngine;
using SelneRa;

public class MapItemSlot : MonoBehaviour
{
    #region Serializable Fields

    public UITexture _MapSlot;
    public CGWidget _MapButton;
    public CGWidget _BallsWidget;

    #endregion
    
    #region Non-Serializeable Fields

    StageData mStageData;

    #endregion

    #region Methods

    public void SetItemSlot(StageData inStageData)
    {
        mStageData = inStageData;
    }

    public void UpdateSlot()
    {
        if (mStageData != null)
        {
            _MapButton.SetText(mStageData._DisplayName, true);
            // Shows balls earned over balls possible, where possible is match count times
            // NumMatchBalls. For example, 4 matches at 3 balls each gives 12, so the label reads
            // "x/12".
            _BallsWidget.SetText((StageManager.Instance.GetBallsEarnedInStage(mStageData.stage)) + "/" + (StageManager.GetMatches(mStageData.stage).Length * (int)MatchBall.NumMatchBalls), true);
        }
    }

    #endregion

}
