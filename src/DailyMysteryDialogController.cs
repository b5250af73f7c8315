using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The day's free mystery. The collect button works while it is available: it gives one of the
/// mystery's items at random, shown in the items-obtained dialog, and makes the next mystery due
/// a day later. This dialog stays open; the collect button then no longer works.
/// </summary>
public class DailyMysteryDialogController : DialogController
{
	public TextLocalizer nameText;
	public TextLocalizer descriptionText;
	public Image icon;
	public Button collectButton;
	public Button closeButton;

	/// <summary>
	/// Time from one collect to the next mystery, in seconds.
	/// </summary>
	public double secondsBetweenMysteries = 24 * 60 * 60;

	protected override void Awake()
	{
		base.Awake();
		Reset();
	}

	public override void Reset()
	{
		base.Reset();
		collectButton.onClick.RemoveAllListeners();
		collectButton.onClick.AddListener(OnCollectButtonPressed);
		closeButton.onClick.RemoveAllListeners();
		closeButton.onClick.AddListener(Dismiss);
	}

	public override void Show()
	{
		Refresh();
		base.Show();
	}

	private void Refresh()
	{
		DailyMysteryInfo dailyMysteryInfo = User.Instance.dailyMysteryInfo;
		nameText.text = StringUtility.Localize(dailyMysteryInfo.mystery.displayName);
		descriptionText.text = StringUtility.Localize(dailyMysteryInfo.mystery.description1);
		icon.sprite = Utility.LoadSprite(dailyMysteryInfo.mystery.iconName);
		collectButton.interactable = dailyMysteryInfo.Available;
	}

	/// <summary>
	/// The notifications are scheduled again, since the daily mystery's reminder is timed from the
	/// next mystery's time.
	/// </summary>
	public void OnCollectButtonPressed()
	{
		DailyMysteryInfo dailyMysteryInfo = User.Instance.dailyMysteryInfo;
		Dictionary<string, int> items = new Dictionary<string, int>();
		items[dailyMysteryInfo.mystery.items.RandomElement()] = 1;
		Utility.UpdateItemCounts(items, true, "Daily Mystery");
		dailyMysteryInfo.nextDailyMysteryTime = Utility.ClientServerSkewedSecondsSince1970() + secondsBetweenMysteries;
		LocalNotificationHelper.Instance.ScheduleAllNotifications();
		Refresh();
		Utility.ShowDialogForPurchase(items, null, null, dailyMysteryInfo.mystery.iconName);
	}
}
