using SelneRa;

using ODWrapperNamespace;


public class UiFriendsLeagueMenu : UiGlobalLeagueMenu
{
    int mUpdatedLbItemsCount;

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
