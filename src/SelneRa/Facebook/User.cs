namespace SelneRa.Facebook
{
    /// <summary>A Facebook user as the graph lists them: the signed-in player or a friend.</summary>
    public class User
    {
        public string ID;
        public string FirstName;

        public string UrlToPicture
        {
            get { return "https://graph.facebook.com/" + ID + "/picture"; }
        }
    }
}
