/*
 * Shows the league popup, creating one row per league name on the first call only, then scrolling
 * so the row matching the user's zone is in view; later calls only show the panel and store the
 * count.
 */
using System.Collections.Generic;

using UnityEngine;

public class LeaguePopup : GuiPanel
{
    public GameObject           _TemplateWidget;
    public UIGrid               _Grid;
    public UIScrollView         _ScrollView;
    public List<LeagueTemplate> _Leagues = new List<LeagueTemplate>();

    bool mIsPopulated;
    int mLocalPlayerIndex;
    int mLeagueCount;
    
    public void ShowLeagueNames(string[] leagueNames)
    {
        Show(true);

        mLeagueCount = leagueNames.Length;
        
        if (!mIsPopulated)
        {
            for (int i = leagueNames.Length - 1; i >= 0; i--)
            {
                LeagueTemplate leagueBtn = Utilities.Instantiate<LeagueTemplate>(_TemplateWidget, leagueNames[i], _Grid.transform);
                _Leagues.Add(leagueBtn);
                // Rank is the name's position plus one; the last name gets the second flag, and a
                // case-insensitive zone match marks the user's row.
                leagueBtn.Init(i + 1, (i == leagueNames.Length - 1), leagueNames[i].ToUpper() == UserData.pInstance.Zone.ToUpper());
                leagueBtn.gameObject.SetActive(true);
            }
            
            // Reverses the caller's array in place so indices follow row order, letting
            // mLocalPlayerIndex count rows from the top.
            System.Array.Reverse(leagueNames);

            for (int i = 0; i < leagueNames.Length; i++)
            {
                if (leagueNames[i].ToUpper() == UserData.pInstance.Zone.ToUpper())
                {
                    mLocalPlayerIndex = i;
                    break;
                }
            }
            
            _Grid.Reposition();
            HandleOnReposition();
            mIsPopulated = true;
        }
    }

    void HandleOnReposition()
    {
	    int maxRegionCount = (int)(_ScrollView.panel.finalClipRegion.w / _Grid.cellHeight);
	    
	    int distFromEnd = mLeagueCount - maxRegionCount;

	    if (mLocalPlayerIndex >= maxRegionCount)
        {
            Vector3 newPos;
            // E.g. 8 visible rows of 20 give distFromEnd 12: rows past that scroll to the last
            // page, others are roughly centered.
            if (mLocalPlayerIndex > distFromEnd)
            {
                newPos = (mLeagueCount - maxRegionCount) * (new Vector3(0, _Grid.cellHeight, 0));
            }
            else
            {
                newPos = (mLocalPlayerIndex - maxRegionCount / 2) * (new Vector3(0, _Grid.cellHeight, 0)); 
            }
		    _ScrollView.MoveRelative(newPos);
	    }
    }
}
