/*
 * Static SetSlot only forwards a map slot and user id to UIMapAvatarController.SetFriend.
 */
namespace SelneRa.SoccerHeroes.UI
{
    public class UIFriendAvatar : UIMapAvatar
    {
        #region Static methods/properties

        public static void SetSlot(MapSlot slot, string userid)
        {
            UIMapAvatarController.SetFriend(slot, userid);
        }

        #endregion
    }
}
