using System.Collections.Generic;
using UnityEngine;

namespace SelneRa.SoccerHeroes.UI
{
	/// <summary>
	/// Holds the career map's avatars: the player's, and one per friend (a copy of _FriendAvatarTemplate) on the slot
	/// it was given.
	/// </summary>
	public class UIMapAvatarController : MonoBehaviour
	{
		public UIPlayerAvatar _PlayerAvatar;
		public UIFriendAvatar _FriendAvatarTemplate;

		private static UIMapAvatarController mInstance;
		private readonly Dictionary<string, UIFriendAvatar> mFriendAvatars = new Dictionary<string, UIFriendAvatar>();

		public static UIPlayerAvatar pPlayer
		{
			get { return mInstance != null ? mInstance._PlayerAvatar : null; }
		}

		private void Awake()
		{
			mInstance = this;
		}

		public static void SetPlayer(MapSlot slot, bool show)
		{
			pPlayer.Set(slot, Utilities.GetUUID(), show);
		}

		public static void SetFriend(MapSlot slot, string userID)
		{
			UIFriendAvatar avatar;
			if (!mInstance.mFriendAvatars.TryGetValue(userID, out avatar))
			{
				avatar = Instantiate(mInstance._FriendAvatarTemplate);
				mInstance.mFriendAvatars[userID] = avatar;
			}
			avatar.Set(slot, userID);
		}
	}
}
