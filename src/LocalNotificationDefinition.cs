/*
 * Describes one local notification: its text, icons, sound and vibration, plus a quiet window in
 * which it counts as silent. Delay turns the stored offset into seconds from now, measured from a
 * user timer chosen by type. Silent adds that delay to the local clock and tests the resulting
 * time of day against the quiet window.
 */
using System.Collections.Generic;

public class LocalNotificationDefinition
{
    public int id;

    /// <summary>
    /// Given in seconds since midnight. 75600 is 21:00 and the end value 32400 is 09:00, so the
    /// default window wraps past midnight.
    /// </summary>
    public int silentStartTime = 75600;

    public int silentEndTime = 32400;

    public string title;

    public string body;

    public string ticker;

    public string action;

    public string colorIcon;

    public string color = "#07969e";

    public string silhouetteIcon;

    public int badgeNumber;

    public double delay;

    public string sound;

    public List<long> vibratePattern;

    public Dictionary<string, string> info;

    public LocalNotificationType type;

    private long[] parsedVibratePattern;

    public long[] VibratePattern
    {
        get
        {
            // Built once and then cached. An empty or missing list becomes a single zero entry,
            // and later edits to vibratePattern are not picked up.
            if (parsedVibratePattern == null)
            {
                if (vibratePattern == null || vibratePattern.Count == 0)
                {
                    parsedVibratePattern = new long[1];
                }
                else
                {
                    parsedVibratePattern = vibratePattern.ToArray();
                }
            }
            return parsedVibratePattern;
        }
    }

    public double Delay
    {
        get
        {
            switch (type)
            {
                case LocalNotificationType.energy:
                    // For timer types the result is the delay plus the time left on the user's
                    // timer. For example, a timer due 1000 s from now with delay 60 gives 1060.
                    // The result goes negative once the timer has passed.
                    return delay + User.Instance.EnergyFullTime - Utility.ClientServerSkewedSecondsSince1970();
                case LocalNotificationType.dayPass:
                    return delay + User.Instance.dayPassNextCollectTime - Utility.ClientServerSkewedSecondsSince1970();
                case LocalNotificationType.store:
                    return delay + User.Instance.mysteryNextRefreshTime - Utility.ClientServerSkewedSecondsSince1970();
                case LocalNotificationType.dailyMystery:
                    return delay + User.Instance.dailyMysteryInfo.nextDailyMysteryTime - Utility.ClientServerSkewedSecondsSince1970();
                default:
                    return delay;
            }
        }
    }

    public bool Silent
    {
        get
        {
            System.DateTime dateTime = System.DateTime.Now.AddSeconds(Delay);
            int secondsSinceMidnight = dateTime.Hour * 3600 + dateTime.Minute * 60 + dateTime.Second;
            // When start is before end the window lies within one day, so both bounds must hold.
            // Otherwise it crosses midnight and either bound is enough. With 75600 and 32400,
            // 23:00 (82800) is silent and 12:00 (43200) is not. The exact boundary seconds are
            // never silent.
            if (silentEndTime > silentStartTime)
            {
                return secondsSinceMidnight < silentEndTime && secondsSinceMidnight > silentStartTime;
            }
            return secondsSinceMidnight < silentEndTime || secondsSinceMidnight > silentStartTime;
        }
    }
}
