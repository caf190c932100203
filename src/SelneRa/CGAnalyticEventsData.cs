/*
 * Holds analytics event and parameter names as public string fields on one lazily created shared
 * instance. It also builds the currency_spent event, passing its currency, amount and place
 * parameters to CGAnalyticsManager.SendCustomEvent.
 */
using System.Collections.Generic;

namespace SelneRa
{
    /// <summary>
    /// The names of the game's analytics events and the events the game records with them.
    /// </summary>
    public class CGAnalyticEventsData
    {
        private static CGAnalyticEventsData mInstance;

        public string _SoftPurchaseEvent = "soft_purchase";

        public static CGAnalyticEventsData pInstance
        {
            get { return mInstance ?? (mInstance = new CGAnalyticEventsData()); }
        }

        public void RecordCurrencySpentEvent(CurrencyType inType, int inAmount, string inPlace)
        {
            // The currency goes in as the enum value itself; SendCustomEvent joins it into text by
            // string concatenation, so the log shows its name.
            CGAnalyticsManager.SendCustomEvent("currency_spent", new Dictionary<string, object> { { "currency", inType }, { "amount", inAmount }, { "place", inPlace } });
        }

        public string _GameProgressFunnel = "game_progress";
        public string _LevelIDKey = "level_id";
        public string _AttemptNumber = "attempt_number";
        public string _LevelStart = "level_start";
        public string _FriendRequestViaBuddyCode_Event = "friend_request_via_buddy_code";
        public string _FriensRequestAccepted_Params = "friend_request";
    }
}
