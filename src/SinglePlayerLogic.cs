using UnityEngine;

/// <summary>
/// The "Single Player" state: plays the chosen stage match (a career match spends a life, unless unlimited lives are
/// on); at its end the result panel tells the outcome and the state machine goes to "Post Match" (won) or
/// "Post Match Fail".
/// </summary>
public class SinglePlayerLogic : StateBase
{
    public MatchLogic _MatchLogic;
    public LevelCompletePanel _ResultPanel;

    protected override void Init()
    {
        base.Init();
        MatchLogic.OnDeinit += HandleMatchEnded;
        if (StageManager.CurrentMatchType == MatchData.Type.Career && !EnergyManager.GetInstance().pIsUnlimitedEnergyOn)
        {
            EnergyManager.GetInstance().AddEnergy(-1, false, true);
        }
        _MatchLogic.Initialize(StageManager.GetMatch(), SelneRa.ResourceManager.pCurrentLevel);
    }

    protected override void DeInit()
    {
        base.DeInit();
        MatchLogic.OnDeinit -= HandleMatchEnded;
    }

    void OnDestroy()
    {
        MatchLogic.OnDeinit -= HandleMatchEnded;
    }

    private void HandleMatchEnded()
    {
        MatchStateData state = StageManager.matchStateData;
        int balls = System.Array.FindAll(_MatchLogic.pBalls, b => b).Length;
        _ResultPanel.UpdateText(Localization.Get(_MatchLogic.pIsWon ? "match_won" : "match_lost") + " " + state.score + " (" + balls + "/3)");
        BullyFSM.pInstance.ChangeState(_MatchLogic.pIsWon ? States.PostMatch : States.PostMatchFail);
    }
}
