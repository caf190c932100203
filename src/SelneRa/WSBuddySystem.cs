namespace SelneRa
{
    /// <summary>
    /// The backend's buddy requests: one player asks another (by buddy code) to be friends; the other lists the
    /// requests waiting for them, accepts one (both become friends) or deletes it.
    /// </summary>
    public static class WSBuddySystem
    {
        private static string URL(string inAction)
        {
            return ProductConfig.pInstance.BuddySystem + "/" + inAction;
        }

        /// <summary>The name the other player sees: the Facebook first name when signed in.</summary>
        private static string pName
        {
            get { return Facebook.FacebookManager.pCurrentUser == null ? null : Facebook.FacebookManager.pCurrentUser.FirstName; }
        }

        /// <summary>Asks the player with the buddy code to be friends.</summary>
        public static void SendBuddyRequest(WebServiceEventHandler inHandler, string inBuddyCode)
        {
            WebService.Post(URL("send"), new { buddyCode = inBuddyCode, name = pName }, inHandler, null);
        }

        /// <summary>The requests waiting for this player: a JSON list of CGPlayerInfo.</summary>
        public static void GetBuddyRequests(WebServiceEventHandler inHandler)
        {
            WebService.Post(URL("requests"), new { }, inHandler, null);
        }

        /// <summary>This player's buddies: a JSON list of CGPlayerInfo.</summary>
        public static void GetBuddies(WebServiceEventHandler inHandler)
        {
            WebService.Post(URL("buddies"), new { }, inHandler, null);
        }

        /// <summary>Accepts the request from the player with the buddy code: both become buddies.</summary>
        public static void AcceptBuddyRequest(WebServiceEventHandler inHandler, string inBuddyCode, bool inIsGuest)
        {
            WebService.Post(URL("accept"), new { buddyCode = inBuddyCode, isGuest = inIsGuest, name = pName }, inHandler, null);
        }

        public static void DeleteBuddyRequests(WebServiceEventHandler inHandler, string inBuddyCode)
        {
            WebService.Post(URL("delete"), new { buddyCode = inBuddyCode }, inHandler, null);
        }
    }
}
