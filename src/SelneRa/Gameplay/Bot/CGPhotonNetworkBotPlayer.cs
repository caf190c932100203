using UnityEngine;
using SelneRa.Networking;
using SelneRa.Matchmaking;

namespace SelneRa.Gameplay.Bot
{
	public class CGPhotonNetworkBotPlayer : SelneRa.Networking.CGPhotonNetworkPlayer 
	{
		/// <summary>
		/// Static and shared by every bot, so IDs stay unique across bots and count up from 1000
		/// within a session.
		/// </summary>
		static int LastUsedNetworkBotPlayerID = 1000;

		public CGPhotonNetworkBotPlayer () 
		{
		}

		public override void Init ()
		{
			base.Init ();

			CreatePhotonPlayer ();
		}

		void CreatePhotonPlayer ()
		{
			//Create a player object so default photon player related calls like player.IsMasterClient wont throw NPE
			mPhotonPlayer = new PhotonPlayer (false, LastUsedNetworkBotPlayerID, "BotPlayer" + LastUsedNetworkBotPlayerID++);
		}
	}
}
