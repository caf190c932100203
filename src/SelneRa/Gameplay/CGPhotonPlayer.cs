using System;
using System.Linq;

namespace SelneRa.Gameplay
{
	/// <summary>
	/// A player of a Photon room. The master keeps a player that Photon cannot reach out of focus until it comes
	/// back or leaves for good.
	/// </summary>
	public class CGPhotonPlayer : Player
	{
		public static CGPhotonPlayer LocalPlayer
		{
			get { return PlayerManager.GetLocalPlayer<CGPhotonPlayer>(); }
		}

		public void Init(PhotonPlayer photonPlayer)
		{
			ID = photonPlayer.ID;
			IsLocal = photonPlayer.IsLocal;
			pStatus = Status.Active;
		}

		/// <summary>The active player with this Photon actor number, or null.</summary>
		public static CGPhotonPlayer GetPlayerWithPhotonID(int id)
		{
			return PlayerManager.Players.OfType<CGPhotonPlayer>().FirstOrDefault(p => p.ID == id);
		}

		public void StartOutOfFocusSimulation(DateTime roomTime)
		{
			pStatus = Status.OutOfFocus;
		}

		public void StopOutOfFocusSimulation()
		{
			pStatus = Status.Active;
		}

		/// <summary>The player leaves the session for good: PlayerManager drops it and tells its listeners.</summary>
		public void DisconnectPermanently()
		{
			pStatus = Status.Disconnected;
			PlayerManager.Remove(this);
		}
	}
}
