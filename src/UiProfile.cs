using SelneRa;
using UnityEngine;

/// <summary>
/// A player's profile: name and the results of the matches played against them.
/// </summary>
public class UiProfile : GuiSingleton<UiProfile>
{
	public UILabel _Name;
	public UILabel _Stats;

	public static void ShowUi(string inUUID)
	{
		CGPlayerInfo friend = FriendManager.pInstance.pFriends.Find(player => player._UUID == inUUID);
		PWFStats stats = PWFStats.Load(inUUID) ?? new PWFStats();
		Instance._Name.text = friend != null ? friend.Name : inUUID;
		Instance._Stats.text = stats.Wins + "/" + stats.Losses + "/" + stats.Draws;
		Instance.Show();
	}
}
