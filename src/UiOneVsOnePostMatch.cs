using System;

/// <summary>
/// The screen after a one-against-one match: who won and both players' score cards; its new-match button asks for
/// another match in the same arena (the 1v1 state's logic hears it; after a friend's match, out of that state, the
/// match's manager is asked).
/// </summary>
public class UiOneVsOnePostMatch : GuiSingleton<UiOneVsOnePostMatch>
{
    public UILabel _Result;
    public UILabel _PlayerCard;
    public UILabel _OpponentCard;

    public static event Action OnNewMatchButtonClicked;

    /// <summary>Shows the match's outcome for this player and each player's card (name, score, goals of shots, best
    /// combo, prize).</summary>
    public void ShowResult(MultiplayerScoreCard inPlayer, MultiplayerScoreCard inOpponent)
    {
        MultiplayerMatchResult result = inPlayer._MatchStatus;
        _Result.text = Localization.Get(result == MultiplayerMatchResult.Won ? "match_won" : result == MultiplayerMatchResult.Lost ? "match_lost" : "match_draw");
        _PlayerCard.text = Describe(inPlayer);
        _OpponentCard.text = Describe(inOpponent);
        Show();
    }

    private static string Describe(MultiplayerScoreCard inCard)
    {
        return string.Format(Localization.Get("score_card"), inCard._Name, inCard._Score, inCard._GoalsScored, inCard._AttemptedShots,
            inCard._MaxComboAchieved, inCard._Reward);
    }

    public void OnNewMatchClicked()
    {
        Hide();
        if (BullyFSM.pInstance.current.name != States.OneVsOne)
        {
            FindObjectOfType<OneVsOneMatchManager>().JoinAgain();
        }
        else if (OnNewMatchButtonClicked != null)
        {
            OnNewMatchButtonClicked();
        }
    }
}
