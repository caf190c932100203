namespace PlayerIOManager
{
    /// <summary>The player's saved records as the player-service code reaches them.</summary>
    public static class Database
    {
        /// <summary>The records of the event's matches, in map order.</summary>
        public static MatchInfo[] GetStageData()
        {
            return global::UserData.pInstance.pEventProgress.ToArray();
        }
    }
}
