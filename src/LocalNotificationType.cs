/// <summary>
/// Five local notification categories, from reminder through dailyMystery.
/// </summary>
public enum LocalNotificationType
{
	reminder, energy, dayPass, store, dailyMystery
}
