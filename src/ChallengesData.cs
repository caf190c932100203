using SelneRa;

/// <summary>
/// One row of the challenges list: a challenge this player received (_Challenged, shown as challenge_from_text)
/// or one this player sent, awaiting the opponent's reply (_BeingChallenged, shown as challenge_awaiting_text).
/// </summary>
public class ChallengesData
{
	public CGChallengeData _Challenged;
	public CGChallengeData _BeingChallenged;
}
