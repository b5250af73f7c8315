/*
 * Builds and runs one region's map scene. On Awake it enables the map camera with the region's
 * size and clears the session's chosen level. On Start it picks a difficulty, spawns pooled
 * backgrounds and one LevelNodeController per level, queues unlock announcements, centers the
 * camera and may reopen the last level's info. The nodes dictionary lets ShowUnlocks and the
 * reopen step find nodes after SetupLevels. Difficulty changes and hero builds refresh every node
 * through ResetAllNodes, leaderboard loads refresh the region standing, and these handlers are
 * attached at the end of Start and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RegionalMapController : MonoBehaviour
{
    /// <summary>
    /// Filled only by CreateNodeFromDefinition during SetupLevels. ShowUnlocks and the reopen step
    /// in Start run after that and look nodes up here.
    /// </summary>
    private Dictionary<LevelDefinition, LevelNodeController> nodes = new Dictionary<LevelDefinition, LevelNodeController>();
    
    public CameraEffectsController cameraEffectsController;
    public RegionDifficultyUnlockedController regionDifficultyUnlockedController;
    public LeaderboardStandingUIController leaderboardStandingUIController;
    public CameraMapController cameraMapController;
    public GameObject[] worldMapButtonObjects;

    private bool _cameraMapEnabled;

    /// <summary>
    /// Static, so it is shared across map scenes. ShowUnlocks dereferences it without a null check,
    /// so it must be assigned before any map's Start runs.
    /// </summary>
    public static UnlockListener UnlockListener { get; set; }

    void Awake()
    {
        // Set through the property so the camera controller gets enabled too.
        CameraMapEnabled = true;

        cameraMapController.ViewableArea = new Vector2(Session.RegionDefinition.mapWidth, Session.RegionDefinition.mapHeight);

        // World map buttons are hidden while the world map is locked.
        Utility.SetActive(worldMapButtonObjects, !Session.WorldMapLocked);

        // Entering the map clears any level or distress picked earlier, so neither carries over
        // from the last play.
        Session.LevelDefinition = null;
        Session.distressDefinition = null;
    }

    void Start()
    {
        // A new random map track starts unless the previous scene was the world map.
        if (MonoBehaviorSingleton<SceneController>.Instance.LastScene != "WorldMap")
        {
            MonoBehaviorSingleton<SoundController>.Instance.PlayMusicAudioClip(Session.Sounds.musicMapsRandom.RandomElement());
        }
        // The difficulty must be chosen before nodes are created, because each node's SetUp
        // refreshes against Session.GameDifficultyDefinition.
        SelectDefaultDifficulty();

        SetupMapBackgrounds();
        SetupLevels();
        // Runs after SetupLevels because ShowUnlocks looks nodes up in the dictionary.
        ShowUnlocks();

        // Frames the focus level with a zero move duration.
        Refocus(0);

        // A one-shot request: the flag is cleared before a click on the last selected node is
        // queued, so the info dialog reopens only once. Nothing is queued if that level has no
        // node on this map.
        if (NavigationUtility.openToLevelInfo && User.Settings.LastSelectedLevelDefinition(Session.GameDifficultyDefinition) != null)
        {
            NavigationUtility.openToLevelInfo = false;
            var levelDefinition = User.Settings.LastSelectedLevelDefinition(Session.GameDifficultyDefinition);
            if (nodes.ContainsKey(levelDefinition))
            {
                MonoBehaviorSingleton<ExecuteQueue>.Instance.Enqueue(new LevelNodeClickExecutable(nodes[levelDefinition]));
            }
        }

        LevelUpDialogController.ShowIfAble();

        // Registered last so that no refresh runs while nodes are still being built.
        RegisterEvents();
    }

    /// <summary>
    /// Reloads the region leaderboard even when there is no focus level.
    /// </summary>
    public void Refocus(float moveDuration = 0)
    {
        RefreshLeaderboardUI();
        var levelDefinition = FocusLevelDefinition;
        if (levelDefinition == null)
        {
            return;
        }

        cameraMapController.MoveToPosition(new Vector3(levelDefinition.xPosition, levelDefinition.yPosition, cameraMapController.transform.position.z), moveDuration);
    }

    /// <summary>
    /// Prefers the last selected level at this difficulty if it lies in this region. Otherwise it
    /// takes the last unlocked level in sorted order, or the first level when none is unlocked, or
    /// null for a region with no levels. For example, sorted levels A, B, C with A and B unlocked
    /// give B.
    /// </summary>
    private LevelDefinition FocusLevelDefinition
    {
        get
        {
            var levelDefinition = User.Settings.LastSelectedLevelDefinition(Session.GameDifficultyDefinition);
            if (levelDefinition != null && levelDefinition.RegionDefinition == Session.RegionDefinition)
            {
                return levelDefinition;
            }

            var levelDefinitions = new List<LevelDefinition>(Session.RegionDefinition.LevelDefinitions.Values);
            levelDefinitions.Sort();

            LevelDefinition lastUnlockedLevelDefinition = null;
            foreach (var definition in levelDefinitions)
            {
                if (definition.UnlockedForGameDifficulty(Session.GameDifficultyDefinition))
                {
                    lastUnlockedLevelDefinition = definition;
                }
            }
            if (lastUnlockedLevelDefinition == null && levelDefinitions.Count > 0)
            {
                lastUnlockedLevelDefinition = levelDefinitions[0];
            }

            return lastUnlockedLevelDefinition;
        }
    }

    void OnDestroy()
    {
        UnregisterEvents();
    }

    private void RegisterEvents()
    {
        // Removing the handlers first keeps a second call from attaching each handler twice.
        UnregisterEvents();
        Singleton<GameDispatch>.Instance.DifficultyChanged += ResetAllNodes;
        Singleton<GameDispatch>.Instance.HeroBuilt += ResetAllNodes;
        Singleton<GameDispatch>.Instance.LeaderboardLoaded += RefreshLeaderboardUI;
    }

    private void UnregisterEvents()
    {
        Singleton<GameDispatch>.Instance.DifficultyChanged -= ResetAllNodes;
        Singleton<GameDispatch>.Instance.HeroBuilt -= ResetAllNodes;
        Singleton<GameDispatch>.Instance.LeaderboardLoaded -= RefreshLeaderboardUI;
    }

    void RefreshLeaderboardUI()
    {
        leaderboardStandingUIController.Reload(Session.LeaderboardData.RegionByDifficultyKey(Session.RegionDefinition, Session.GameDifficultyDefinition), Session.RegionDefinition, null, Session.GameDifficultyDefinition);
    }
    
    /// <summary>
    /// Falls back to the easiest difficulty when the user has none saved or the saved one is not
    /// unlocked in this region.
    /// </summary>
    public static void SelectDefaultDifficulty()
    {
        if (User.Instance.LastSelectedGameDifficulty == null || !Session.RegionDefinition.UnlockedDifficulty(User.Instance.LastSelectedGameDifficulty))
        {
            Session.GameDifficultyDefinition = Session.EasiestGameDifficultyDefinition;
        }
        else
        {
            Session.GameDifficultyDefinition = User.Instance.LastSelectedGameDifficulty;
        }
    }

    void SetupMapBackgrounds()
    {
        // A region with no background entry gets no backgrounds.
        var mapBackgroundDefinitions = MetaData.Instance.mapBackgroundDefinitions.ValueForKey(Session.RegionDefinition.regionName);

        if (mapBackgroundDefinitions != null)
        {
            foreach (var mapBackgroundDefinition in mapBackgroundDefinitions)
            {
                CreateBackgroundFromDefinition(mapBackgroundDefinition);
            }
        }
    }

    void SetupLevels()
    {
        var levelDefinitions = MetaData.Instance.LevelDefinitionsByRegion[Session.RegionDefinition.regionName];
        if (levelDefinitions != null)
        {
            foreach (var levelDefinition in levelDefinitions)
            {

                CreateNodeFromDefinition(levelDefinition.Value);
            }
        }
    }

    LevelNodeController CreateNodeFromDefinition(LevelDefinition levelDefinition)
    {
        // Each level names its own prefab. The node is placed at the level's map position and put
        // on the Clickable layer.
        var gameObject = MonoBehaviorSingleton<GameObjectPool>.Instance.Retrieve(levelDefinition.prefabName);
        gameObject.transform.parent = transform;
        gameObject.transform.position = new Vector3(levelDefinition.xPosition, levelDefinition.yPosition);
        gameObject.layer = LayerMask.NameToLayer("Clickable");

        var node = gameObject.GetComponent<LevelNodeController>();
        node.SetUp(levelDefinition, this);

        nodes.SetValueForKey(levelDefinition, node);

        return node;
    }

    void CreateBackgroundFromDefinition(MapBackgroundDefinition mapBackgroundDefinition)
    {
        var gameObject = MonoBehaviorSingleton<GameObjectPool>.Instance.Retrieve(mapBackgroundDefinition.prefabName);
        gameObject.transform.parent = transform;
        gameObject.transform.position = new Vector3(mapBackgroundDefinition.xPosition, mapBackgroundDefinition.yPosition);
        gameObject.layer = LayerMask.NameToLayer("Clickable");
        // Backgrounds also go on the Clickable layer and carry the Map tag.
        gameObject.tag = "Map";
    }

    /// <summary>
    /// Reads this region's recent unlocks from UnlockListener and then clears them, so each unlock
    /// is announced once. Region unlocks show one dialog offering the world map. Each level newly
    /// unlocked at this difficulty gets a queued unlock animation followed by a queued click, which
    /// opens its gate or info dialog. A new difficulty shows the toast.
    /// </summary>
    public void ShowUnlocks()
    {
        if (UnlockListener.UnlockedRegions)
        {
            // Only one region is announced even if several unlocked; all of them are cleared
            // below.
            var regionDefinition = UnlockListener.RecentlyUnlockedRegionDefinitions.AnyElement();
            var controller = DialogController.Get<GenericDialogController>("GenericStarburstDialog");
            VoidDelegate showDialog = () =>
            {
                VoidDelegate goToWorldMap = () => NavigationUtility.GoToWorldMap();
                var message = StringUtility.Localize("_region_unlocked_new_area_info", regionDefinition.LongDisplayName);
                var localizedButtonText = StringUtility.Localize("_region_unlocked_new_area_button");
                controller.ShowWithMessage(message, localizedButtonText, goToWorldMap);
            };
            var dialogExecutable = new DialogExecutable(controller, showDialog);
            MonoBehaviorSingleton<ExecuteQueue>.Instance.Enqueue(dialogExecutable);
        }

        // Only levels unlocked at the current difficulty are animated here, while
        // ClearLevelUnlocksForRegion below empties the sets for every difficulty of this region.
        if (UnlockListener.RecentlyUnlockedLevelDefinitions.ValueForKey(Session.RegionDefinition).ValueForKey(Session.GameDifficultyDefinition) != null)
        {
            var levelDefinitions = UnlockListener.RecentlyUnlockedLevelDefinitions.ValueForKey(Session.RegionDefinition).ValueForKey(Session.GameDifficultyDefinition);

            foreach (var levelDefinition in levelDefinitions)
            {
                // Expects each recently unlocked level at this difficulty to have a node on this
                // map.
                var node = nodes.ValueForKey(levelDefinition);
                MonoBehaviorSingleton<ExecuteQueue>.Instance.Enqueue(new LevelNodeAnimateExecutable(node));
                MonoBehaviorSingleton<ExecuteQueue>.Instance.Enqueue(new LevelNodeClickExecutable(node));
            }
        }

        if (UnlockListener.RecentlyUnlockedGameDifficultyDefinitions.ValueForKey(Session.RegionDefinition) != null && UnlockListener.RecentlyUnlockedGameDifficultyDefinitions.ValueForKey(Session.RegionDefinition).Count > 0)
        {
            regionDifficultyUnlockedController.Activate(UnlockListener.RecentlyUnlockedGameDifficultyDefinitions.ValueForKey(Session.RegionDefinition).AnyElement());
        }
        UnlockListener.ClearLevelUnlocksForRegion(Session.RegionDefinition);
        UnlockListener.ClearDifficultyUnlocksForRegion(Session.RegionDefinition);
        UnlockListener.ClearRegionUnlocks();
    }

    /// <summary>
    /// The parameter fits the HeroBuilt event and is never read, so the same method also serves
    /// DifficultyChanged and node clicks.
    /// </summary>
    public void ResetAllNodes(HeroProgress heroProgress = null)
    {
        foreach (var node in nodes)
        {
            node.Value.Refresh();
        }
    }

    /// <summary>
    /// The setter pushes the value to the camera controller, so both stay in step.
    /// </summary>
    public bool CameraMapEnabled
    {
        get
        {
            return _cameraMapEnabled;
        }
        set
        {
            _cameraMapEnabled = value;
            cameraMapController.Enabled = value;
        }
    }

    public LevelNodeController LevelNodeControllerForLevelDefinition(LevelDefinition levelDefinition)
    {
        return CollectionUtility.ValueForKey(nodes, levelDefinition);
    }
}
