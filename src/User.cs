/*
 * User holds one player's saved state: hero, level and quest progress, settings, mysteries, energy
 * timing and spending counters. Many collection properties create their backing field on first
 * read, so callers get an empty collection instead of null. Purchases go through CanAffordPurchase
 * and then MakePurchase, which deducts the cost, grants the purchased items through
 * Utility.UpdateItemCounts, optionally queues a server command on RequestQueue and shows a dialog;
 * BuildHero and WatchAd follow the same grant-then-request pattern. Events tell listeners when
 * item counts change or mysteries are replaced, and the static Instance and Settings properties
 * resolve through Session.User.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class User
{
    /// <summary>
    /// ItemCountUpdated and ItemUsedUp share this signature: the item, the count argument given to
    /// UpdateItemCount (not the resulting total), and the category string.
    /// </summary>
    public delegate void ParameterItemDefinitionIntString(ItemDefinition item, int count, string category);
    public delegate void ParameterVoid();

    public int id;
    public Settings settings;
    public AccountSettings accountSettings;
    public float timeScaleMultiplier;
    /// <summary>
    /// Lazily created through Items; ItemCount and UpdateItemCount read and change the Count on
    /// ItemDefinition and do not touch this dictionary.
    /// </summary>
    public Dictionary<string, int> items;
    /// <summary>
    /// Same time base as Utility.ClientServerSkewedSecondsSince1970; the EnergyFullTime getter caps
    /// it and writes the capped value back here.
    /// </summary>
    public double energyFullTime;
    public Dictionary<string, LevelProgress> levelProgresses;
    public Dictionary<string, QuestProgress> questProgresses;
    public Dictionary<string, HeroProgress> heroProgresses;
    /// <summary>
    /// Initialised inline, unlike the other collections, which stay null until their property first
    /// reads them.
    /// </summary>
    public HashSet<string> tutorialsCompleted = new HashSet<string>();
    public HashSet<string> ungatedLevels;
    public List<MysteryDefinition> mysteries;
    public Dictionary<string, MysteryDefinition> heroUpsellMysteries;
    public double mysteryNextRefreshTime;
    public double dayPassNextCollectTime;
    public double dayPassEndTime;
    public List<string> questsCompleted;
    public DistressSettings distressSettings;
    public BundleInfo bundleInfo;
    public DailyMysteryInfo dailyMysteryInfo;
    public Dictionary<string, int> productHistory;
    public HashSet<string> uiTutorialsCompleted;
    public int spendCount;
    public decimal spendAmount;
    // session data
    public int sessionNo;
    public string sessionSalt1;
    public string sessionSalt2;
    /// <summary>
    /// Raw saved hero name, which may be stale or unowned; read it through CurrentHero, which
    /// validates it.
    /// </summary>
    public string currentHero;
    /// <summary>
    /// Parsed with DateTime.Parse by DaysSinceInstall; null there means zero days.
    /// </summary>
    public string createdTime;

    /// <summary>
    /// WatchAd sets available to false once an ad callback has run.
    /// </summary>
    public AdSettings adSettings;

    [NonSerialized]
    UserLevel cachedLevel;
    [NonSerialized]
    UserLevel cachedNextLevel;
    /// <summary>
    /// Cache slot for CurrentHeroDefinition; NonSerialized keeps it out of saved data, and the
    /// CurrentHero setter clears it so the next read looks the definition up again.
    /// </summary>
    [NonSerialized]
    HeroDefinition _currentHeroDefinition;

    /// <summary>
    /// Each event starts with an empty handler, so UpdateItemCount and the mystery update methods
    /// can raise them without a null check even when nothing subscribed.
    /// </summary>
    public event ParameterItemDefinitionIntString ItemCountUpdated = delegate(ItemDefinition item, int count, string category) { };
    public event ParameterItemDefinitionIntString ItemUsedUp = delegate(ItemDefinition item, int count, string category) { };
    public event ParameterVoid MysteriesUpdated = delegate() { };
    public event ParameterVoid HeroUpsellMysteriesUpdated = delegate() { };

    public Dictionary<string, int> Items {
        get {
            if (items == null) {
                items = new Dictionary<string, int>();
            }

            return items;
        }
    }

    /// <summary>
    /// Returns 0 for a null definition; otherwise the count lives on the definition itself.
    /// </summary>
    public int ItemCount(ItemDefinition itemDefinition) {
        if (itemDefinition == null) {
            return 0;
        }

        return itemDefinition.Count;
    }

    /// <summary>
    /// Returns false only for a null definition. Otherwise it applies the count, always raises
    /// ItemCountUpdated, and may raise ItemUsedUp and queue a collectible dialog.
    /// </summary>
    public bool UpdateItemCount(ItemDefinition itemDefinition, int count, string category) {
        if (itemDefinition == null) {
            return false;
        }
        
        // Kept so the collectible check below can tell whether this update is the one that crosses
        // the threshold.
        var previousCount = itemDefinition.Count;

        itemDefinition.UpdateCount(count);

        ItemCountUpdated(itemDefinition, count, category);

        // Fires only when the count argument is negative and leaves the definition's Count at zero
        // or below; positive updates never raise it.
        if (count < 0 && itemDefinition.Count <= 0) {
            ItemUsedUp(itemDefinition, count, category);
        }

        // Fires only on the crossing update: with AmountNeeded 5, going from 4 to 5 queues the
        // dialog, while going from 5 to 6 does not, so it is not queued again.
        if ((itemDefinition.CollectibleDefinition != null) && (itemDefinition.Count >= itemDefinition.CollectibleDefinition.AmountNeeded) && (previousCount < itemDefinition.CollectibleDefinition.AmountNeeded)) {
            // check if user needs to be informed that they have completed a set of collectibles (usually Fender Bender bits).
            // this is done by enqueuing a dialog controller with a condition on it to make sure it doesn't show in the first
            // scene after login (or appear over the login process)
            var collectibleCompleteDialogController = DialogController.Get<CollectibleCompleteDialogController>();
            VoidDelegate success = () => collectibleCompleteDialogController.ShowWithItemDefinition(itemDefinition);
            // The lambda reads the scene when the queue evaluates it rather than when it is
            // enqueued, and it stays false while the scene is Game, Preload, PreTitle or Title.
            BoolDelegate condition = () => MonoBehaviorSingleton<SceneController>.Instance.CurrentScene != "Game" && MonoBehaviorSingleton<SceneController>.Instance.CurrentScene != "Preload" && MonoBehaviorSingleton<SceneController>.Instance.CurrentScene != "PreTitle" && MonoBehaviorSingleton<SceneController>.Instance.CurrentScene != "Title";
            DialogExecutable executable = new DialogExecutable(collectibleCompleteDialogController, success, true, condition);
            MonoBehaviorSingleton<ExecuteQueue>.Instance.Enqueue(executable);
        }

        return true;
    }

    /// <summary>
    /// The remainder of time-to-full divided by one recharge period gives the wait for the next
    /// unit: full in 250 s with a 100 s recharge gives 50. Once the full time has passed, the C#
    /// remainder is negative (-30 % 100 is -30), and Mathf.Max turns it into 0.
    /// </summary>
    public double TimeLeftTillNextEnergy {
        get {
            return Mathf.Max(0, (float)(EnergyFullTime - Utility.ClientServerSkewedSecondsSince1970()) % EnergyConstants.Instance.energyRechargeDuration);
        }
    }

    /// <summary>
    /// Used only when no session user exists; it is loaded from CacheData once and reused after
    /// that.
    /// </summary>
    static Settings cachedSettings = null;
    /// <summary>
    /// Prefers the logged-in user's settings field; before login it falls back to the cached copy.
    /// </summary>
    public static Settings Settings {
        get {
            if (Session.User != null) {
                return Session.User.settings;
            }

            if (cachedSettings == null) {
                cachedSettings = CacheData<Settings>.Load();
            }
            
            return cachedSettings;
        }
    }
    
    /// <summary>
    /// Looks up CurrentHero in heroDefinitions, using _currentHeroDefinition as the cache slot that
    /// the setter clears.
    /// </summary>
    public HeroDefinition CurrentHeroDefinition {
        get {
            return CollectionUtility.CachedValueForKey(MetaData.Instance.heroDefinitions, ref _currentHeroDefinition, CurrentHero);
        }
    }

    /// <summary>
    /// Reads the heroProgresses field directly, so unlike HeroProgresses it never creates the
    /// dictionary.
    /// </summary>
    public HeroProgress CurrentHeroProgress {
        get {
            return CollectionUtility.ValueForKey(heroProgresses, CurrentHero);
        }
    }

    /// <summary>
    /// Falls back to PlayerConstants.defaultHero when the stored name is null, missing from
    /// heroDefinitions or not owned. The stored field itself is left unchanged.
    /// </summary>
    public string CurrentHero {
        get {
            if (currentHero != null && CollectionUtility.ValueForKey(MetaData.Instance.heroDefinitions, currentHero) != null && OwnsHero(currentHero)) {
                return currentHero;
            }

            return PlayerConstants.defaultHero;
        }
        // Compares against the raw field, then notifies GameDispatch with the progress for the
        // resolved name, which is the default hero's if the new value is not owned.
        set {
            if (currentHero != value) {
                currentHero = value;
                _currentHeroDefinition = null;
                Singleton<GameDispatch>.Instance.OnHeroChanged(CurrentHeroProgress);
            }
        }
    }

    public bool CanAffordPurchase(ItemPriceDefinition itemPriceDefinition) {
        ItemDefinition missingItemDefinition;
        int missingAmount;
        return CanAffordPurchase(itemPriceDefinition, out missingItemDefinition, out missingAmount);
    }

    /// <summary>
    /// Checks only what the player holds, never changing counts. For a cost of 100 of an item the
    /// player holds 60 of, it sets missingAmount to 40 and returns at the first shortfall. An
    /// unknown item name in either map returns false with missingItemDefinition still null. A null
    /// or empty cost and purchase count as affordable.
    /// </summary>
    public bool CanAffordPurchase(ItemPriceDefinition itemPriceDefinition, out ItemDefinition missingItemDefinition, out int missingAmount) {
        missingItemDefinition = null;
        missingAmount = 0;

        if (itemPriceDefinition == null) {
            Debug.LogError("Cannot afford a null itemPriceDefinition");
            return false;
        }

        var hasCost = (itemPriceDefinition.cost != null) && (itemPriceDefinition.cost.Count > 0);
        var hasPurchase = (itemPriceDefinition.purchase != null) && (itemPriceDefinition.purchase.Count > 0);

        if (hasCost) {
            foreach (KeyValuePair<string, int> price in itemPriceDefinition.cost) {
                var itemDefinition = MetaData.Instance.ItemDefinitionForName(price.Key);
                if (itemDefinition == null) {
                    return false;
                }
                if (ItemCount(itemDefinition) < price.Value) {
                    missingItemDefinition = itemDefinition;
                    missingAmount = price.Value - ItemCount(itemDefinition);
                    return false;
                }
            }
        }

        if (hasPurchase) {
            foreach (KeyValuePair<string, int> price in itemPriceDefinition.purchase) {
                if (MetaData.Instance.ItemDefinitionForName(price.Key) == null) {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// All the work happens in the result callback after the ad closes, not in this call. The
    /// callback grants adDefinition.purchase, optionally queues a WatchAdCommand, clears
    /// adSettings.available, and then either shows the purchase dialog or calls successDelegate.
    /// </summary>
    public void WatchAd(AdDefinition adDefinition, string category, bool sendRequest = true, VoidDelegate successDelegate = null, bool showPurchaseDialog = true) {
        var showOptions = new UnityEngine.Advertisements.ShowOptions();
        showOptions.resultCallback = a => {
            Utility.UpdateItemCounts(adDefinition.purchase, true, category);

            if (sendRequest) {
                var watchAdCommand = new WatchAdCommand();
                watchAdCommand.adId = adDefinition.id;
                watchAdCommand.category = category;
                MonoBehaviorSingleton<RequestQueue>.Instance.AddRequest(watchAdCommand);
            }

            adSettings.available = false;
            
            if (showPurchaseDialog && adDefinition.purchase != null && adDefinition.purchase.Count > 0) {
                Utility.ShowDialogForPurchase(adDefinition.purchase, null, successDelegate, adDefinition.iconName);
            } else if (successDelegate != null) {
                successDelegate();
            }
        };

        UnityEngine.Advertisements.Advertisement.Show(CurrencyConstants.Instance.adZoneId, showOptions);
    }

    /// <summary>
    /// Returns false whenever the price is unaffordable. The out-of-currency dialog, with the retry
    /// and fail delegates, appears only when a specific short item was found. On success, local
    /// counts change before the server request is queued.
    /// </summary>
    public bool MakePurchase(ItemPriceDefinition itemPriceDefinition, string category, bool sendRequest = true, VoidDelegate retryDelegate = null, VoidDelegate failDelegate = null, VoidDelegate successDelegate = null, bool showPurchaseDialog = true) {
        ItemDefinition missingItemDefinition;
        int missingAmount;
        if (!CanAffordPurchase(itemPriceDefinition, out missingItemDefinition, out missingAmount)) {
            if (missingItemDefinition != null) {
                var outOfCurrencyController = DialogController.Get<OutOfCurrencyDialogController>();
                outOfCurrencyController.SetUpWithItemDefinitionAndDelegates(missingItemDefinition, itemPriceDefinition, retryDelegate, failDelegate);
                outOfCurrencyController.Show();
            }

            return false;
        }

        // The cost is removed with false and the purchase added with true, in that order, before
        // any request or dialog.
        Utility.UpdateItemCounts(itemPriceDefinition.cost, false, category);
        Utility.UpdateItemCounts(itemPriceDefinition.purchase, true, category);

        if (sendRequest) {
            var purchaseCommand = new PurchaseCommand();
            purchaseCommand.itemPriceId = itemPriceDefinition.id;
            purchaseCommand.category = category;
            MonoBehaviorSingleton<RequestQueue>.Instance.AddRequest(purchaseCommand);
        }

        // When the dialog is shown it receives successDelegate and this method does not call it,
        // so the delegate is handed off or invoked once, never both.
        if (showPurchaseDialog && itemPriceDefinition.purchase != null && itemPriceDefinition.purchase.Count > 0) {
            Utility.ShowDialogForPurchase(itemPriceDefinition.purchase, null, successDelegate, itemPriceDefinition.iconName);
        } else if (successDelegate != null) {
            successDelegate();
        }

        return true;
    }

    /// <summary>
    /// Instantiates the closed generic types used by levelProgresses, questProgresses and
    /// mysteries.
    /// </summary>
    void AOT_CompilationHints() {
        new Dictionary<string, LevelProgress>();
        new Dictionary<string, QuestProgress>();
        new List<MysteryDefinition>();
    }

    /// <summary>
    /// Pushes the sound and music flags to SoundController, reschedules local notifications, then
    /// saves the settings.
    /// </summary>
    public void RefreshUserSettings() {
        MonoBehaviorSingleton<SoundController>.Instance.SoundEnabled = Settings.soundEnabled;
        MonoBehaviorSingleton<SoundController>.Instance.MusicEnabled = Settings.musicEnabled;
        LocalNotificationHelper.Instance.ScheduleAllNotifications();
        Settings.Save();
    }

    /// <summary>
    /// LevelProgress creates the entry when it is missing, so the first result for a level needs no
    /// setup.
    /// </summary>
    public void UpdateLevelProgress(string levelNumber, int gameDifficultyDefinitionId, int starCount, double time, int subwave, int score) {
        LevelProgress levelProgress = LevelProgress(levelNumber);
        levelProgress.Update(gameDifficultyDefinitionId, starCount, time, subwave, score);
    }

    /// <summary>
    /// Get-or-create: a missing dictionary or key produces a new empty LevelProgress that is
    /// stored, so later calls with the same key return the same object.
    /// </summary>
    public LevelProgress LevelProgress(string levelNumber) {
        var levelProgress = CollectionUtility.ValueForKey(levelProgresses, levelNumber);

        if (levelProgress == null) {
            if (levelProgresses == null) {
                levelProgresses = new Dictionary<string, LevelProgress>();
            }

            levelProgress = new LevelProgress();
            levelProgresses[levelNumber] = levelProgress;
        }

        return levelProgress;
    }

    /// <summary>
    /// OwnsHero and GetHeroProgress read the field and never create it; this property creates an
    /// empty dictionary on first read.
    /// </summary>
    public Dictionary<string, HeroProgress> HeroProgresses {
        get {
            if (heroProgresses == null) {
                heroProgresses = new Dictionary<string, HeroProgress>();
            }

            return heroProgresses;
        }
    }

    public Dictionary<string, QuestProgress> QuestProgresses {
        get {
            if (questProgresses == null) {
                questProgresses = new Dictionary<string, QuestProgress>();
            }

            return questProgresses;
        }
    }

    public List<string> QuestsCompleted {
        get {
            if (questsCompleted == null) {
                questsCompleted = new List<string>();
            }

            return questsCompleted;
        }
    }

    /// <summary>
    /// Replaces the list reference with the argument and then raises MysteriesUpdated.
    /// </summary>
    public void UpdateMysteries(List<MysteryDefinition> mysteries_) {
        mysteries = mysteries_;
        MysteriesUpdated();
    }

    public void UpdateHeroUpsellMysteries(Dictionary<string, MysteryDefinition> heroUpsellMysteries_) {
        heroUpsellMysteries = heroUpsellMysteries_;
        HeroUpsellMysteriesUpdated();
    }

    /// <summary>
    /// Refuses heroes that are already owned or not defined. It pays through MakePurchase, then
    /// stores the progress, queues BuildHeroCommand, calls successDelegate, enqueues any
    /// storyboard, raises OnHeroBuilt, and switches the current hero last.
    /// </summary>
    public bool BuildHero(string heroName, VoidDelegate retryDelegate = null, VoidDelegate failDelegate = null, VoidDelegate successDelegate = null) {
        if (OwnsHero(heroName)) {
            return false;
        }

        var heroDefinition = CollectionUtility.ValueForKey(MetaData.Instance.heroDefinitions, heroName);
        if (heroDefinition == null) {
            return false;
        }

        var priceDefinition = heroDefinition.BuildPriceDefinition;
        // sendRequest is false, so no PurchaseCommand is queued; the server instead receives the
        // BuildHeroCommand below. No success delegate is given here, and successDelegate is called
        // further down.
        if (!MakePurchase(priceDefinition, "Build Hero", false, retryDelegate, failDelegate, null, true)) {
            return false;
        }

        var heroProgress = new HeroProgress();
        heroProgress.heroName = heroName;
        // heroName is assigned before HeroDefinition is read, and the cooldown starts at
        // moduleActiveAbilityRecharge.
        heroProgress.moduleAbilityCooldown = heroProgress.HeroDefinition.moduleActiveAbilityRecharge;
        // The result is assigned back, so the field takes whatever dictionary the helper returns.
        heroProgresses = CollectionUtility.SetValueForKey(heroProgresses, heroName, heroProgress);
        BuildHeroCommand buildHeroCommand = new BuildHeroCommand();
        buildHeroCommand.heroName = heroName;
        MonoBehaviorSingleton<RequestQueue>.Instance.AddRequest(buildHeroCommand);

        if (successDelegate != null) {
            successDelegate();
        }

        // enqueue the buildHero storyboard if the hero has one (currently only Dex)
        if (heroDefinition.BuildStoryBoard != null) {
            MonoBehaviorSingleton<ExecuteQueue>.Instance.Enqueue(new StoryBoardExecutable(heroDefinition.BuildStoryBoard));
        }

        Singleton<GameDispatch>.Instance.OnHeroBuilt(heroProgress);
        // Runs after the progress is stored, so CurrentHero's ownership check accepts the new name
        // and the setter fires OnHeroChanged with that hero's progress.
        CurrentHero = heroName;
        return true;
    }

    /// <summary>
    /// Ownership means only that a progress entry exists under the name.
    /// </summary>
    public bool OwnsHero(string heroName) {
        return !(CollectionUtility.ValueForKey(heroProgresses, heroName) == null);
    }

    public HeroProgress GetHeroProgress(string heroName) {
        return CollectionUtility.ValueForKey(heroProgresses, heroName);
    }

    /// <summary>
    /// Counts each defined hero at most once: owned with UpgradeCount above 0, or unowned and
    /// affordable. With three heroes, one owned with upgrades, one unowned and affordable and one
    /// unowned and unaffordable, the result is 2. The indexer below is reached only after OwnsHero
    /// found the key.
    /// </summary>
    public int BuyOrUpgradeHeroesCount {
        get {
            int count = 0;
            foreach (var heroDefinition in MetaData.Instance.heroDefinitions.Values) {
                if (OwnsHero(heroDefinition.name)) {
                    if (heroProgresses[heroDefinition.name].UpgradeCount > 0) {
                        count += 1;
                    }
                } else if (CanAffordPurchase(heroDefinition.BuildPriceDefinition)) {
                    count += 1;
                }
            }
            return count;
        }
    }

    /// <summary>
    /// Applies the same ownership, definition and price checks as BuildHero without spending
    /// anything.
    /// </summary>
    public bool CanBuildHero(string heroName) {
        if (OwnsHero(heroName)) {
            return false;
        }

        var heroDefinition = CollectionUtility.ValueForKey(MetaData.Instance.heroDefinitions, heroName);
        if (heroDefinition == null) {
            return false;
        }

        var priceDefinition = heroDefinition.BuildPriceDefinition;
        return CanAffordPurchase(priceDefinition);
    }

    public DistressSettings DistressSettings {
        get {
            if (distressSettings == null) {
                distressSettings = new DistressSettings();
            }

            return distressSettings;
        }
    }

    /// <summary>
    /// Setting null is allowed; the next get replaces it with a new BundleInfo.
    /// </summary>
    public BundleInfo BundleInfo {
        get {
            if (bundleInfo == null) {
                bundleInfo = new BundleInfo();
            }

            return bundleInfo;
        }
        set {
            bundleInfo = value;
        }
    }

    public Dictionary<string, int> ProductHistory {
        get {
            if (productHistory == null) {
                productHistory = new Dictionary<string, int>();
            }

            return productHistory;
        }
    }

    public HashSet<string> UITutorialsCompleted {
        get {
            if (uiTutorialsCompleted == null) {
                uiTutorialsCompleted = new HashSet<string>();
            }

            return uiTutorialsCompleted;
        }
    }
    
    public HashSet<string> UngatedLevels {
        get {
            if (ungatedLevels == null) {
                ungatedLevels = new HashSet<string>();
            }
            
            return ungatedLevels;
        }
    }

    public AccountSettings AccountSettings {
        get {
            if (accountSettings == null) {
                accountSettings = new AccountSettings();
            }

            return accountSettings;
        }
    }

    public int CompletedStarCount {
        get {
            if (levelProgresses == null || levelProgresses.Count == 0) {
                return 0;
            }
            else
            {
                int starCount = 0;
                foreach (var progress in levelProgresses.Values) {
                    starCount += progress.CompletedStarCount;
                }
                return starCount;
            }
        }
    }

    /// <summary>
    /// A stored value of 0 or less, including the unset default, reads as 1. Otherwise the value is
    /// clamped on both read and write, so with bounds 0.5 and 2 a stored 3 reads as 2.
    /// </summary>
    public float TimeScaleMultiplier {
        get {
            if (timeScaleMultiplier <= 0) {
                return 1f;
            }

            var balanceConstants = Constants.Instance.timeScaleBalanceConstants;
            return Mathf.Clamp(timeScaleMultiplier, balanceConstants.lowerBound, balanceConstants.upperBound);
        }
        set {
            var balanceConstants = Constants.Instance.timeScaleBalanceConstants;
            timeScaleMultiplier = Mathf.Clamp(value, balanceConstants.lowerBound, balanceConstants.upperBound);
        }
    }

    public bool CompletedAnyTutorials {
        get {
            return tutorialsCompleted != null && tutorialsCompleted.Count > 0;
        }
    }

    public bool IsSpender {
        get {
            return spendCount > 0;
        }
    }

    /// <summary>
    /// Resolves to Session.User, which is not necessarily the object whose members are being read.
    /// </summary>
    public static User Instance {
        get {
            return Session.User;
        }
    }

    /// <summary>
    /// Sums DisplayLevel only for progress entries whose name still exists in heroDefinitions;
    /// other entries are skipped.
    /// </summary>
    public int TeamLevel {
        get {
            var sum = 0;
            if (heroProgresses == null) {
                return 0;
            }
            foreach (var progress in heroProgresses) {
                var heroDefinition = CollectionUtility.ValueForKey(MetaData.Instance.heroDefinitions, progress.Key);
                if (heroDefinition == null) {
                    continue;
                }
                var heroProgress = progress.Value;
                sum += heroProgress.DisplayLevel;
            }
            return sum;
        }
    }

    /// <summary>
    /// Subtracts the parsed creation time from local DateTime.Now and keeps whole days only.
    /// DateTime.Parse throws FormatException when the string cannot be parsed.
    /// </summary>
    public int DaysSinceInstall {
        get {
            if (createdTime == null) {
                return 0;
            }

            return (System.DateTime.Now - DateTime.Parse(createdTime)).Days;
        }
    }

    public int HeroRating(string heroName) {
        if (heroProgresses == null) {
            return 0;
        }

        var heroProgress = CollectionUtility.ValueForKey(heroProgresses, heroName);
        if (heroProgress == null) {
            return 0;
        }

        return heroProgress.HeroRating;
    }

    /// <summary>
    /// Starts at 0, so an empty dictionary gives 0 and negative ratings never lower the result.
    /// </summary>
    public int HighestHeroRating {
        get {
            if (heroProgresses == null) {
                return 0;
            }
            var result = 0;
            foreach (var progress in heroProgresses.Values) {
                result = Math.Max(result, progress.HeroRating);
            }

            return result;
        }
    }

    public int TotalHeroRatings {
        get {
            if (heroProgresses == null) {
                return 0;
            }
            var result = 0;
            foreach (var progress in heroProgresses.Values) {
                result += progress.HeroRating;
            }

            return result;
        }
    }

    public int TotalHeroEvolutions {
        get {
            if (heroProgresses == null) {
                return 0;
            }
            var result = 0;
            foreach (var progress in heroProgresses.Values) {
                result += progress.evolution;
            }

            return result;
        }
    }

    public int TotalHeroes {
        get {
            if (heroProgresses == null) {
                return 0;
            }
            
            return heroProgresses.Count;
        }
    }
    
    /// <summary>
    /// Reads the saved difficulty id from the static Settings and falls back to the easiest
    /// definition.
    /// </summary>
    public GameDifficultyDefinition LastSelectedGameDifficulty {
        get {
            return CollectionUtility.ValueForKey(MetaData.Instance.gameDifficultyDefinitions, Settings.lastSelectedGameDifficultyId, Session.EasiestGameDifficultyDefinition);
        }
        // A null value, or one not among the loaded definitions (checked with ContainsValue),
        // stores the easiest difficulty's id instead.
        set {
            if (value == null || !MetaData.Instance.gameDifficultyDefinitions.ContainsValue(value)) {
                Settings.lastSelectedGameDifficultyId = Session.EasiestGameDifficultyDefinition.id;
            } else {
                Settings.lastSelectedGameDifficultyId = value.id;
            }
        }
    }

    /// <summary>
    /// Returns the first match in dictionary enumeration order, or null when no hero qualifies; the
    /// next two properties work the same way.
    /// </summary>
    public HeroDefinition AnyArmorUpgradableHeroDefinition {
        get {
            foreach (HeroProgress heroProgress in HeroProgresses.Values) {
                if (heroProgress.CanUpgradeArmor) {
                    return heroProgress.HeroDefinition;
                }
            }
            return null;
        }
    }

    public HeroDefinition AnyModuleUpgradableHeroDefinition {
        get {
            foreach (HeroProgress heroProgress in HeroProgresses.Values) {
                if (heroProgress.CanUpgradeModule) {
                    return heroProgress.HeroDefinition;
                }
            }
            return null;
        }
    }

    public HeroDefinition AnyEvolvableHeroDefinition {
        get {
            foreach (HeroProgress heroProgress in HeroProgresses.Values) {
                if (heroProgress.CanEvolveHero) {
                    return heroProgress.HeroDefinition;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Checks buildability on User.Instance, the session user, rather than on this object.
    /// </summary>
    public HeroDefinition AnyBuildableHeroDefinition {
        get {
            foreach (var heroDefinition in MetaData.Instance.heroDefinitions.Values) {
                if (User.Instance.CanBuildHero(heroDefinition.name)) {
                    return heroDefinition;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Requires at least two progress entries, so owning a single hero reads as false.
    /// </summary>
    public bool HasBuiltAnyHero {
        get {
            return HeroProgresses.Count > 1;
        }
    }

    public bool HasUpgradedAnyArmor {
        get {
            foreach (HeroProgress heroProgress in HeroProgresses.Values) {
                if (heroProgress.armorLevel > 0)
                    return true;
            }
            return false;
        }
    }

    public bool HasUpgradedAnyModule {
        get {
            foreach (HeroProgress heroProgress in HeroProgresses.Values) {
                if (heroProgress.moduleLevel > 0)
                    return true;
            }
            return false;
        }
    }

    public bool HasEvolvedAnyHero {
        get {
            foreach (HeroProgress heroProgress in HeroProgresses.Values) {
                if (heroProgress.evolution > 0)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Returns false as soon as some action is possible but the player has never done that kind of
    /// action. For example, a hero can evolve while none has evolved. It returns true only when
    /// every kind of action is either unavailable or already done, checking build, evolve, armor
    /// and module in that order.
    /// </summary>
    public bool OptionalUpgradeButtonAvailable {
        get {
            // if you haven't built a hero, then you should see the button.
            if ((AnyBuildableHeroDefinition != null) && !HasBuiltAnyHero) {
                return false;
            }

            // if you haven't evolved a hero, then you should see the button.
            if ((AnyEvolvableHeroDefinition != null) && !HasEvolvedAnyHero)
            {
                return false;
            }

            // if you haven't upgraded armor, then you should see the button.
            if ((AnyArmorUpgradableHeroDefinition != null) && !HasUpgradedAnyArmor)
            {
                return false;
            }

            // if you haven't upgraded a module, then you should see the button.
            if ((AnyModuleUpgradableHeroDefinition != null) && !HasUpgradedAnyModule)
            {
                return false;
            }

            // ok, guess you don't need to see the button.
            return true;
        }
    }

    /// <summary>
    /// True if at least one hero can be built, armor-upgraded, module-upgraded or evolved right
    /// now.
    /// </summary>
    public bool AnyHeroUpgradable {
        get {
            return AnyBuildableHeroDefinition != null || AnyArmorUpgradableHeroDefinition != null ||	AnyModuleUpgradableHeroDefinition != null || AnyEvolvableHeroDefinition != null;
        }
    }

    public bool AnyHeroHasBeenUpgraded {
        get {
            foreach (HeroProgress heroProgress in HeroProgresses.Values) {
                if (heroProgress.HasBeenUpgraded)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// True when anything can be done now or any owned hero already reports HasBeenUpgraded.
    /// </summary>
    public bool HeroUpgradesUnlocked {
        get { return AnyHeroUpgradable || AnyHeroHasBeenUpgraded || AnyBuildableHeroDefinition != null; }
    }

    /// <summary>
    /// The getter caps the stored time at now plus maxEnergy times the recharge duration, for
    /// example now plus 3000 s for 5 energy at 600 s. It also writes the cap back, so a value
    /// further ahead is lowered permanently.
    /// </summary>
    public double EnergyFullTime {
        get {
            var energyDuration = EnergyConstants.Instance.maxEnergy * EnergyConstants.Instance.energyRechargeDuration;
            var maxTime = Utility.ClientServerSkewedSecondsSince1970() + energyDuration;
            energyFullTime = Math.Min(energyFullTime, maxTime);
		    return energyFullTime; // this "time" will start counting down from when energy was exhausted.
        }
        set {
            energyFullTime = value;
        }
    }
}

/// <summary>
/// Plain data holder for level, experience, health and strength; User keeps NonSerialized fields of
/// this type.
/// </summary>
public class UserLevel
{
    public int level;
    public int experience;
    public float health;
    public float strength;
}
