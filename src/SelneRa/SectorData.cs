namespace SelneRa
{
    /// <summary>A sector of the event's map and what finishing it gives.</summary>
    public class SectorData
    {
        public SectorReward reward;
    }
}
