namespace SelneRa
{
    /// <summary>
    /// A sector's reward: the kind of item and, for an article, which one; a reward won is kept in the player's data
    /// under SubItem, or under Item's name when it has none.
    /// </summary>
    public class SectorReward
    {
        public ItemListType Item;
        public string SubItem;
    }
}
