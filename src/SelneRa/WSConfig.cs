namespace SelneRa
{
    /// <summary>
    /// One web service's request settings (Resources/WebServiceConfig.xml): its path, time-out in seconds and how
    /// many times a failed request is sent again.
    /// </summary>
    public class WSConfig
    {
        public string URL;
        public float TimeOut;
        public int RetryCount;
    }
}
