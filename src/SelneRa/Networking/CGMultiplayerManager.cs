namespace SelneRa.Networking
{
    /// <summary>
    /// Facade of the multiplayer network layer.
    /// </summary>
    public static class CGMultiplayerManager
    {
        /// <summary>
        /// How well the connection to the other players is doing.
        /// </summary>
        public enum NetworkQuality
        {
            Good,
            Poor,
            Bad,
            VeryBad
        }
    }
}
