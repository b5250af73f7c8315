using System.Collections.Generic;
using Notifications;
using UnityEngine;

/// <summary>
/// Schedules MetaData's local notifications on the phone, replacing those it scheduled before.
/// </summary>
public class LocalNotificationHelper : Singleton<LocalNotificationHelper>
{
    private List<int> _scheduledIds = new List<int>();

    /// <summary>
    /// Cancels the earlier notifications; then, if the player's settings allow notifications,
    /// schedules each one whose time is still ahead, a Silent one without sound or vibration.
    /// </summary>
    public void ScheduleAllNotifications()
    {
        foreach (var id in _scheduledIds)
        {
            LocalNotifications.Cancel(id);
        }
        _scheduledIds.Clear();
        if (!User.Settings.localNotificationsEnabled)
        {
            return;
        }
        foreach (var definition in MetaData.Instance.localNotifications.Values)
        {
            double delay = definition.Delay;
            if (delay <= 0)
            {
                continue;
            }
            var notification = new LocalNotification();
            notification.id = definition.id;
            notification.delay = delay;
            notification.title = StringUtility.Localize(definition.title);
            notification.body = StringUtility.Localize(definition.body);
            bool silent = definition.Silent;
            if (!silent)
            {
                notification.sound = definition.sound;
                notification.vibratePattern = definition.VibratePattern;
            }
            LocalNotifications.Schedule(notification);
            _scheduledIds.Add(definition.id);
            Debug.Log("notification: " + definition.id + " " + definition.type + " in " + (int)delay + " s" + (silent ? " silent" : "") + ": " + notification.title);
        }
    }
}
