// Stand-in for the phone's local notifications (not rebuilt): scheduling and cancelling keep a
// list of pending notifications that can be read back.
using System.Collections.Generic;

namespace Notifications
{
    /// <summary>
    /// A notification to show delay seconds after it is scheduled. A null sound or vibrate pattern
    /// means none.
    /// </summary>
    public class LocalNotification
    {
        public int id;

        public double delay;

        public string title;

        public string body;

        public string sound;

        public long[] vibratePattern;
    }

    /// <summary>
    /// The phone's notification scheduler.
    /// </summary>
    public static class LocalNotifications
    {
        /// <summary>
        /// Notifications scheduled and not cancelled, in scheduling order.
        /// </summary>
        public static List<LocalNotification> Scheduled = new List<LocalNotification>();

        /// <summary>
        /// Schedules the notification, replacing a pending one with the same id.
        /// </summary>
        public static void Schedule(LocalNotification notification)
        {
            Cancel(notification.id);
            Scheduled.Add(notification);
        }

        public static void Cancel(int id)
        {
            Scheduled.RemoveAll(notification => notification.id == id);
        }
    }
}
