namespace SelneRa.Networking
{
	/// <summary>
	/// A network player backed by a Photon player: its ID is the Photon actor number.
	/// </summary>
	public class CGPhotonNetworkPlayer : CGNetworkPlayer
	{
		protected internal PhotonPlayer mPhotonPlayer;

		public override int ID
		{
			get { return mPhotonPlayer.ID; }
		}

		public override string ToString()
		{
			return mPhotonPlayer.ToString();
		}
	}
}
