using SelneRa.Gameplay;

namespace SelneRa.SoccerHeroes.Gameplay
{
	/// <summary>
	/// The player manager of the turn-based football match: its players are SoccerMultiplayers.
	/// </summary>
	public class SHPlayerManager : PlayerManager
	{
		protected override CGPhotonPlayer CreatePlayer()
		{
			return new SoccerMultiplayer();
		}
	}
}
