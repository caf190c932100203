using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelneRa
{
    /// <summary>
    /// The special event (Resources/event_data.xml): its window in server time ("MM/dd/yyyy hh:mm tt"), its sectors
    /// with their rewards and the asset bundles it needs.
    /// </summary>
    [XmlRoot(ElementName = "EventData", Namespace = "")]
    public class EventData
    {
        public string _StartTime;
        public string _EndTime;
        public List<SectorData> SectorData;
        public string[] BundlesInUse;
    }
}
