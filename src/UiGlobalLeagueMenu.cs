using System.Collections.Generic;
using SelneRa;
using UnityEngine;

/// <summary>
/// A leaderboard list: a row per entry (rank, name, score). An entry with a negative rank is the separator row
/// between the leaders and the players around this one; mRankSepartorIndex is its index (-1: none).
/// </summary>
public class UiGlobalLeagueMenu : CGUIMenu
{
	protected int mRankSepartorIndex = -1;

	public virtual void PopulateItems(List<LBEntry> inEntries)
	{
		ClearMenu();
		mMaxItems = inEntries.Count;
		mRankSepartorIndex = inEntries.FindIndex(entry => entry.rank < 0);
		for (int i = 0; i < inEntries.Count; i++)
		{
			GameObject row = AddTemplateWidget();
			CGWidget widget = row.GetComponent<CGWidget>();
			widget.SetIndex(i);
			UpdateLbItem(inEntries[i], widget);
			row.SetActive(true);
		}
		_Grid.Reposition();
	}

	/// <summary>Reads the week's board of this player and the Facebook friends who play; the rows show when it comes.</summary>
	public void LoadFriendsLeaderboard()
	{
		WSLeague.GetFriendsGlobalLeaderboard(OnLeaderboard, WSLeague.pWeeklyLeaderboard, null);
	}

	private void OnLeaderboard(WebServiceEvent inEvent, string inData, object inUserData)
	{
		if (inEvent == WebServiceEvent.COMPLETE)
		{
			PopulateItems(JSONDeserializer.Get<List<LBEntry>>(inData));
		}
	}

	protected virtual void UpdateLbItem(LBEntry lbEntry, CGWidget inWidget)
	{
		inWidget.SetText(lbEntry.rank < 0 ? "..." : lbEntry.rank + ". " + (lbEntry.member_data != null ? lbEntry.member_data.name : lbEntry.member) + " " + lbEntry.score, true);
	}
}
