using SelneRa;

/// <summary>
/// One row of the challenges list: a challenge this player sent (_Challenged) or one awaiting this player's
/// reply (_BeingChallenged).
/// </summary>
public class ChallengesData
{
	public CGChallengeData _Challenged;
	public CGChallengeData _BeingChallenged;
}
