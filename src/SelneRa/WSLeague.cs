using SelneRa.Facebook;

namespace SelneRa
{
    /// <summary>
    /// The backend's leaderboards: global boards (a score per player) and zoned boards (one per zone of a board);
    /// posts, ranks, pages of leaders, the players near this one, friends, last week's winners and the admin
    /// requests (delete a board, remove or black-list a player, reset the zoned boards). Each answer goes to the
    /// handler as the data of the backend's reply; the leaders page comes encoded and is decoded by the request.
    /// </summary>
    public static class WSLeague
    {
        public static string pDailyLeaderboard
        {
            get { return "daily"; }
        }

        public static string pWeeklyLeaderboard
        {
            get { return "weekly"; }
        }

        public static string pAllTimeLeaderboard
        {
            get { return "alltime"; }
        }

        private static string Global(string inAction)
        {
            return ProductConfig.pInstance.GlobalLeaderboard + (inAction == null ? string.Empty : "/" + inAction);
        }

        private static string Zoned(string inAction)
        {
            return ProductConfig.pInstance.ZonedLeaderboard + "/" + inAction;
        }

        private static string pName
        {
            get { return FacebookManager.pCurrentUser == null ? null : FacebookManager.pCurrentUser.FirstName; }
        }

        public static void PostToGlobalLeaderboard(WebServiceEventHandler inHandler, string inLeaderboard, int inScore, int inRoundScore, int inGoals)
        {
            PostToGlobalLeaderboardSafeOff(inHandler, inLeaderboard, inScore, 0, inRoundScore, inGoals);
        }

        public static void PostToGlobalLeaderboardV2(WebServiceEventHandler inHandler, string inLeaderboard, int inAccumulatedScore, int inRoundScore, int inGoals)
        {
            PostToGlobalLeaderboard(inHandler, inLeaderboard, inAccumulatedScore, inRoundScore, inGoals);
        }

        /// <summary>Posts this player's total over inLevels levels.</summary>
        public static void PostToGlobalLeaderboardSafeOff(WebServiceEventHandler inHandler, string inLeaderboard, int inScore, int inLevels, int inRoundScore, int inGoals)
        {
            PostScore(inHandler, inLeaderboard, inScore, inLevels, inRoundScore, inGoals, pName, UserData.pInstance.Country, Utilities.GetUUID(), null);
        }

        /// <summary>Posts a score for the given player (the debug console's made-up players).</summary>
        public static void PostToGlobalLeaderboardRandom(WebServiceEventHandler inHandler, string inLeaderboard, int inScore, int inRoundScore, int inGoals, string inName, string inCountry, string inID, object inUserData)
        {
            PostScore(inHandler, inLeaderboard, inScore, 0, inRoundScore, inGoals, inName, inCountry, inID, inUserData);
        }

        private static void PostScore(WebServiceEventHandler inHandler, string inLeaderboard, int inScore, int inLevels, int inRoundScore, int inGoals, string inName, string inCountry, string inID, object inUserData)
        {
            WebService.Post(Global("post"), new { lb = inLeaderboard, score = inScore, levels = inLevels, roundScore = inRoundScore, goals = inGoals, name = inName, country = inCountry, id = inID }, inHandler, inUserData);
        }

        public static void PostToZonedLeaderboard(WebServiceEventHandler inHandler, string inLeaderboard, int inTotalWinnings, string inZone, object inUserData)
        {
            PostToZonedLeaderboardRandom(inHandler, inLeaderboard, inTotalWinnings, pName, UserData.pInstance.Country, inZone, Utilities.GetUUID(), inUserData);
        }

        public static void PostToZonedLeaderboardRandom(WebServiceEventHandler inHandler, string inLeaderboard, int inScore, string inName, string inCountry, string inZone, string inID, object inUserData)
        {
            WebService.Post(Zoned("post"), new { lb = inLeaderboard, zone = inZone, score = inScore, name = inName, country = inCountry, id = inID }, inHandler, inUserData);
        }

        public static void GetZonedLeaderboardRank(WebServiceEventHandler inHandler, string inLeaderboard, string inZone, object inUserData)
        {
            GetZonedLeaderboardRank(inHandler, inLeaderboard, inZone, Utilities.GetUUID(), inUserData);
        }

        public static void GetZonedLeaderboardRank(WebServiceEventHandler inHandler, string inLeaderboard, string inZone, string inUUID, object inUserData)
        {
            WebService.Post(Zoned("rank"), new { lb = inLeaderboard, zone = inZone, id = inUUID }, inHandler, inUserData);
        }

        /// <summary>The rank of the player with the id (null: this player); the answer's data is the rank.</summary>
        public static void GetGlobalLeaderboardRank(WebServiceEventHandler inHandler, string inLeaderboard, string inUUID = null, object inUserData = null)
        {
            WebService.Post(Global("rank"), new { lb = inLeaderboard, id = inUUID ?? Utilities.GetUUID() }, inHandler, inUserData);
        }

        /// <summary>A page (from 1) of the board's leaders: a JSON list of LBEntry.</summary>
        public static void GetGlobalLeaderboardLeaders(WebServiceEventHandler inHandler, string inLeaderboard, int inPage, object inUserData)
        {
            WebService.Post(Global(null), new { lb = inLeaderboard, page = inPage }, (inEvent, inData, inUser) =>
            {
                if (inEvent == WebServiceEvent.COMPLETE)
                {
                    LeaderboardManager.SetLeaders(inLeaderboard, inData);
                }
                inHandler?.Invoke(inEvent, inData, inUser);
            }, inUserData);
        }

        /// <summary>The players ranked around this one: a JSON list of LBEntry.</summary>
        public static void GetNearbyPlayers(WebServiceEventHandler inHandler, string inLeaderboard, object inUserData)
        {
            WebService.Post(Global("nearby"), new { lb = inLeaderboard }, inHandler, inUserData);
        }

        /// <summary>This player and the Facebook friends who play, as ranked on the board: a JSON list of LBEntry.</summary>
        public static void GetFriendsGlobalLeaderboard(WebServiceEventHandler inHandler, string inLeaderboard, object inUserData)
        {
            WebService.Post(Global("friends"), new { lb = inLeaderboard, ids = FacebookManager.Instance.GetGameFriendIDs(false) }, inHandler, inUserData);
        }

        public static void GetLastWeekWinners(WebServiceEventHandler inHandler, string inLeaderboard, string inUUID)
        {
            WebService.Post(Global("lastweek"), new { lb = inLeaderboard, id = inUUID }, inHandler, null);
        }

        public static void DeleteGlobalLeaderboard(WebServiceEventHandler inHandler, string inLeaderboard, object inUserData)
        {
            WebService.Post(Global("delete"), new { lb = inLeaderboard }, inHandler, inUserData);
        }

        public static void RemoveUserFromleaderboard(WebServiceEventHandler inHandler, string inLeaderboard, string inUUID, object inUserData = null)
        {
            WebService.Post(Global("remove"), new { lb = inLeaderboard, id = inUUID }, inHandler, inUserData);
        }

        public static void AddToBlackList(WebServiceEventHandler inHandler, string inLeaderboard, string inUUID, object inUserData)
        {
            WebService.Post(Global("blacklist/add"), new { lb = inLeaderboard, id = inUUID }, inHandler, inUserData);
        }

        public static void RemoveFromBlackList(WebServiceEventHandler inHandler, string inLeaderboard, string inUUID, object inUserData)
        {
            WebService.Post(Global("blacklist/remove"), new { lb = inLeaderboard, id = inUUID }, inHandler, inUserData);
        }

        public static void ResetZonedLB(WebServiceEventHandler inHandler)
        {
            WebService.Post(Zoned("reset"), new { }, inHandler, null);
        }
    }
}
