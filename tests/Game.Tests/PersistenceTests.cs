/*
 * Checks what boot writes to disk and schedules, how the store treats purchases, the developer
 * probes, the secure prefs wrapper and the notifications' quiet window. Most tests call Boot from
 * GameTest, drive the game with Run's text commands and read the printed log it returns, then
 * inspect singletons such as User.Instance, LocalNotifications.Scheduled and AppStore.Store. Md5
 * gives the lowercase hex names expected for ES2 files, and FiresSilentlyAt turns a second of the
 * local day into a delay from now.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Notifications;
using UnityEngine;
using Xunit;

/// <summary>
/// Saved settings, the store, local notifications and the developer probes.
/// </summary>
public class PersistenceTests : GameTest
{
	[Fact]
	public void BootSavesTheSettingsHashedAndEncryptedAndANewRunReadsThemBack()
	{
		Boot();
		// Each file in the ES2 folder must have a 32-character lowercase hex name and no plain
		// "English" or "Enabled" in its text, so neither the key nor the values are stored
		// readable.
		string[] files = Directory.GetFiles(Path.Combine(Application.persistentDataPath, "ES2"));
		Assert.Contains(files, file => Path.GetFileName(file) == Md5("Settings"));
		foreach (string file in files)
		{
			Assert.Matches("^[0-9a-f]{32}$", Path.GetFileName(file));
			string content = File.ReadAllText(file);
			Assert.DoesNotContain("English", content);
			Assert.DoesNotContain("Enabled", content);
		}
		// Resetting the engine and dropping the session's user mimics a fresh run before the
		// settings are loaded back.
		Engine.Reset();
		Session.User = null;
		Settings settings = CacheData<Settings>.Load();
		// The expected defaults: all three toggles on, English, difficulty id 1.
		Assert.True(settings.soundEnabled && settings.musicEnabled && settings.localNotificationsEnabled);
		Assert.Equal("English", settings.language);
		Assert.Equal(1, settings.lastSelectedGameDifficultyId);
	}

	[Fact]
	public void BootSchedulesEachNotificationWithItsTypesDelayUnlessTheSettingsTurnThemOff()
	{
		Boot();
		// A new player's energy is full and the daily mystery ready, so only the fixed reminder is ahead.
		LocalNotification reminder = Assert.Single(LocalNotifications.Scheduled);
		Assert.Equal(3, reminder.id);
		Assert.Equal(86400, reminder.delay);
		Assert.Equal("We miss you", reminder.title);

		// Energy is set to fill in 1200 s and the mystery to be ready in 3000 s, so both reminders
		// join the daily one, scheduled in id order.
		double now = Utility.ClientServerSkewedSecondsSince1970();
		User.Instance.energyFullTime = now + 1200;
		User.Instance.dailyMysteryInfo.nextDailyMysteryTime = now + 3000;
		User.Instance.RefreshUserSettings();
		Assert.Equal(new[] { 1, 2, 3 }, LocalNotifications.Scheduled.ConvertAll(notification => notification.id));
		// The lower bounds leave about two seconds for time passing between reading now and
		// scheduling.
		Assert.InRange(LocalNotifications.Scheduled[0].delay, 1198, 1200.01);
		Assert.InRange(LocalNotifications.Scheduled[1].delay, 2998, 3000.01);
		Assert.Equal(86400, LocalNotifications.Scheduled[2].delay);

		// Turning the setting off and refreshing clears every scheduled reminder, the daily one
		// included.
		User.Settings.localNotificationsEnabled = false;
		User.Instance.RefreshUserSettings();
		Assert.Empty(LocalNotifications.Scheduled);
	}

	[Fact]
	public void AProductBoughtFromTheOutOfCurrencyDialogIsRefusedUnpaid()
	{
		Boot();
		// Two upgrades leave too few coins to evolve; the coin exchange then lacks gems, whose dialog
		// offers the store's products.
		Assert.Contains("$0.99", Run("click RegionNode", "click LevelNode", "press EquipButton", "press ArmorButton", "press ModuleButton", "press EvolveButton", "press ExchangeButtons2"));
		string printed = Run("press ProductButtons1");
		// The dialog stays open, the store received exactly one request, and neither gems nor
		// history change.
		Assert.Contains("store: purchase gems_small refused unpaid", printed);
		Assert.DoesNotContain("closed", printed);
		Assert.Equal(new[] { "gems_small" }, AppStore.Store.PurchaseRequests);
		Assert.Equal(20, User.Instance.items["gems"]);
		Assert.Empty(User.Instance.ProductHistory);
	}

	[Fact]
	public void ProbesLogTheirFiguresAndTheHueShiftShows()
	{
		Boot();
		// By 5 s a grunt has come; TransformPositionSanity moves its object, so it goes on the background.
		Run("click RegionNode", "click LevelNode", "press PlayButton", "tap left", "tap left", "wait 5");
		string printed = Run("attach Environment CachedTransformSanity", "attach Environment TransformPositionSanity", "attach PlayerRook GameObjectPoolSanity", "wait 6");
		Assert.True(Regex.Matches(printed, "Time/Cached Time: ").Count >= 2);
		Assert.True(Regex.Matches(printed, "Position/Translate: ").Count >= 2);
		Assert.True(Regex.Matches(printed, "Unity/Fast: ").Count >= 3);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.DoesNotContain("Error", printed);
		Run("send PlayerRook SetHueShift 0.5");
		Assert.Matches("^PlayerRook .*HueShift=0.5", Run("show PlayerRook"));
	}

	[Fact]
	public void SecurePrefsRoundTripAndFallBackToTheDefault()
	{
		SecurePlayerPrefs.SetString("name", "Rook");
		Assert.Equal("Rook", SecurePlayerPrefs.GetString("name"));
		Assert.Equal("none", SecurePlayerPrefs.GetString("missing", "none"));
		Assert.Equal("none", SecurePlayerPrefs.GetString(null, "none"));
		SecurePlayerPrefs.SetString("name", null);
		Assert.Equal("none", SecurePlayerPrefs.GetString("name", "none"));
		// What this password did not encrypt, Base64 or not, reads as the default.
		ES2.Save("plain text", Md5("bad"));
		Assert.Equal("none", SecurePlayerPrefs.GetString("bad", "none"));
		ES2.Save(Convert.ToBase64String(new byte[64]), Md5("bad"));
		Assert.Equal("none", SecurePlayerPrefs.GetString("bad", "none"));
		SecurePlayerPrefs.SetString("count", "seven");
		Assert.Equal(3, SecurePlayerPrefs.GetInt("count", 3));
		SecurePlayerPrefs.SetInt("count", 7);
		Assert.Equal(7, SecurePlayerPrefs.GetInt("count", 3));
	}

	[Fact]
	public void APaidPurchaseGrantsTheBonusOnlyTheFirstTime()
	{
		Boot();
		// Unlike the refusal test, the test store now completes purchases as paid.
		AppStore.Store.PayNextPurchases = true;
		ProductDefinition gems = MetaData.Instance.productDefinitions["gems_small"];
		int paid = 0;
		Singleton<Biller>.Instance.Purchase(gems, () => paid++);
		// Boot leaves 20 gems, as the refusal test finds, so the first purchase adds 60 and the
		// second 50; the extra 10 is the first-time bonus.
		Assert.Equal(80, User.Instance.items["gems"]);
		Singleton<Biller>.Instance.Purchase(gems, () => paid++);
		Assert.Equal(130, User.Instance.items["gems"]);
		Assert.Equal(2, paid);
		Assert.Equal(2, User.Instance.ProductHistory["gems_small"]);
		Assert.Equal(2, User.Instance.spendCount);
		// Two purchases at $0.99 each give 1.98.
		Assert.Equal(1.98m, User.Instance.spendAmount);
	}

	[Fact]
	public void TheQuietWindowHoldsTimesBetweenItsEndsAndWrapsPastMidnight()
	{
		LocalNotificationDefinition night = new LocalNotificationDefinition();
		// The default window holds 23:00 and 03:00 but not noon, so it wraps past midnight.
		Assert.True(FiresSilentlyAt(night, 23 * 3600));
		Assert.True(FiresSilentlyAt(night, 3 * 3600));
		Assert.False(FiresSilentlyAt(night, 12 * 3600));
		// A window from 3600 to 7200 holds 5400 but neither 1800 nor noon.
		LocalNotificationDefinition early = new LocalNotificationDefinition { silentStartTime = 3600, silentEndTime = 7200 };
		Assert.True(FiresSilentlyAt(early, 5400));
		Assert.False(FiresSilentlyAt(early, 1800));
		Assert.False(FiresSilentlyAt(early, 12 * 3600));
	}

	/// <summary>
	/// Whether a reminder set to fire at that second of the local day would be silent.
	/// </summary>
	private static bool FiresSilentlyAt(LocalNotificationDefinition definition, int secondOfDay)
	{
		// C#'s % keeps the dividend's sign, so 86400 is added before a second modulo to land in
		// [0, 86400); for a target of 3600 at 7200 now, -3600 becomes 82800 s, about 23 hours
		// ahead.
		definition.delay = ((secondOfDay - DateTime.Now.TimeOfDay.TotalSeconds) % 86400 + 86400) % 86400;
		return definition.Silent;
	}

	private static string Md5(string text)
	{
		// Lowering the hex string gives 32 lowercase characters, the pattern checked on each file
		// name.
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
	}
}
