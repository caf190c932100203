using System;
using System.Collections.Generic;

namespace SelneRa
{
    /// <summary>
    /// The player's store purchases, oldest first, kept with the user data.
    /// </summary>
    public class CGPurchaseHistory
    {
        public List<CGPurchaseHistoryData> _Purchases = new List<CGPurchaseHistoryData>();

        /// <summary>The purchases made within the last inDays days, the latest first.</summary>
        public List<CGPurchaseHistoryData> GetPurchasesWithinTheLast(int inDays)
        {
            DateTime since = ServerTime.pCurrentTime.AddDays(-inDays);
            List<CGPurchaseHistoryData> result = _Purchases.FindAll(item => item._TimeOfPurchase >= since);
            result.Reverse();
            return result;
        }
    }
}
