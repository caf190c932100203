using UnityEngine;

namespace SelneRa.Notifications
{
    /// <summary>
    /// The device's local notifications, by id. No device is reached here: a cancelled notification is written to
    /// the log.
    /// </summary>
    public static class LocalNotifications
    {
        public static void CancelLocalNotification(int inID)
        {
            Debug.Log("Local notification cancelled : " + inID);
        }
    }
}
