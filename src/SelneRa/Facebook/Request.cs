namespace SelneRa.Facebook
{
    /// <summary>An app request (a gift) the player received: who sent it and whether it was already accepted.</summary>
    public class Request
    {
        public string ID;
        public string fromID;
        public bool isAccepted;
    }
}
