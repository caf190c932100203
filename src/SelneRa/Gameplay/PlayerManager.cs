using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneRa.Gameplay
{
	/// <summary>
	/// Keeps the players of the current room. Init picks the kind of manager, which makes the players of its game;
	/// the turn manager adds and removes them as Photon players come and go.
	/// </summary>
	public class PlayerManager
	{
		private static PlayerManager mInstance;
		private static readonly List<Player> mPlayers = new List<Player>();

		public static event Action<Player> OnPlayerDisconnectingPermanently;

		public static IEnumerable<Player> Players
		{
			get { return mPlayers.ToArray(); }
		}

		/// <summary>Starts a manager of the given kind with the players already in the room.</summary>
		public static void Init<T>() where T : PlayerManager, new()
		{
			DeInit();
			mInstance = new T();
			foreach (PhotonPlayer photonPlayer in PhotonNetwork.playerList.Where(p => !p.IsInactive))
			{
				AddPlayer(photonPlayer);
			}
		}

		public static void DeInit()
		{
			mPlayers.Clear();
			mInstance = null;
		}

		public static T GetLocalPlayer<T>() where T : Player
		{
			return mPlayers.OfType<T>().FirstOrDefault(p => p.IsLocal);
		}

		public static void AddPlayer(PhotonPlayer photonPlayer)
		{
			if (mInstance != null && CGPhotonPlayer.GetPlayerWithPhotonID(photonPlayer.ID) == null)
			{
				CGPhotonPlayer player = mInstance.CreatePlayer();
				player.Init(photonPlayer);
				mPlayers.Add(player);
			}
		}

		internal static void Remove(Player player)
		{
			if (mPlayers.Contains(player))
			{
				if (OnPlayerDisconnectingPermanently != null)
				{
					OnPlayerDisconnectingPermanently(player);
				}
				mPlayers.Remove(player);
			}
		}

		/// <summary>Makes a player of this manager's game.</summary>
		protected virtual CGPhotonPlayer CreatePlayer()
		{
			return new CGPhotonPlayer();
		}
	}
}
