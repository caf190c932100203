/*
 * Shows the match-ball high-score target from StageManager, read again each time the panel is
 * enabled.
 */
using SelneRa;
using UnityEngine;

public class TargetScorePanel : MonoBehaviour
{
    public UILabel targetScoreLabel;

    private int _targetScore;

    public void OnEnable()
    {
        _targetScore = StageManager.Instance.GetMatchBallHighScoreTarget();

        targetScoreLabel.text = _targetScore.ToString();
    }

    public void OnDisable()
    {
    }
}
