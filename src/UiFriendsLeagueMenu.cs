using System.Collections.Generic;
using SelneRa;


public class UiFriendsLeagueMenu : UiGlobalLeagueMenu
{
    int mUpdatedLbItemsCount;

    public override void PopulateItems(List<LBEntry> inEntries)
    {
        // Each list is numbered from its first row.
        mUpdatedLbItemsCount = 0;
        base.PopulateItems(inEntries);
    }

    protected override void UpdateLbItem(SelneRa.LBEntry lbEntry, CGWidget inWidget)
    {
        if (lbEntry.rank >= 0)
        {
            //get the correct ranking, now since we filtered the entries we can't use the Entry's "Rank" Value
            lbEntry.rank = (mUpdatedLbItemsCount < mRankSepartorIndex || mRankSepartorIndex == -1) ? mUpdatedLbItemsCount + 1 : mUpdatedLbItemsCount;
        }

        base.UpdateLbItem(lbEntry, inWidget);
        
        // Increments after the base update so the next row gets the following rank.
        mUpdatedLbItemsCount++;
    }
}
