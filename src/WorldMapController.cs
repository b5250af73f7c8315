/*
 * Builds and runs the world map scene. Start sizes the camera area, takes the background and
 * region prefabs from the pool, parents them under this object and indexes the region nodes by
 * RegionDefinition. It then reselects the last chosen region, plays any recent unlock effects, may
 * show the level-up dialog and reloads the leaderboard. Selecting a node saves it in user
 * settings, shows only that node's arrow and pans the camera to it. ShowUnlocks reads the static
 * UnlockListener without a null check, so it must be assigned before Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldMapController : MonoBehaviour
{	
	/// <summary>
	/// Filled by SetupRegionNodes with one node per region, so that unlocks and selection can find
	/// a node from its definition.
	/// </summary>
	private Dictionary<RegionDefinition, RegionNodeController> regionNodeControllers = new Dictionary<RegionDefinition, RegionNodeController>();
	public CameraMapController cameraMapController;
	public LeaderboardStandingUIController leaderboardStandingUIController;

	private bool _cameraMapEnabled;

	public static UnlockListener UnlockListener
	{
		get;
		set;
	}

	private void Awake()
	{
		// Going through the property also enables cameraMapController, so that reference must be
		// assigned before Awake.
		CameraMapEnabled = true;
	}

	public void Start()
	{
		// The map music is not restarted when the previous scene was RegionalMap.
		if (MonoBehaviorSingleton<SceneController>.Instance.LastScene != "RegionalMap")
		{
			MonoBehaviorSingleton<SoundController>.Instance.PlayMusicAudioClip(RandomUtility.RandomElement(Session.Sounds.musicMapsRandom));
		}

		cameraMapController.ViewableArea = new Vector2(MapConstants.Instance.worldMapWidth, MapConstants.Instance.worldMapHeight);
		// The nodes must exist before ShowUnlocks, which looks them up in regionNodeControllers.
		SetupRegionNodes();
		ShowUnlocks();
		LevelUpDialogController.ShowIfAble();
		leaderboardStandingUIController.Reload(Session.LeaderboardData.WorldKey);
	}

	public void ShowUnlocks()
	{
		if (UnlockListener.UnlockedRegions)
		{
			// Each newly unlocked region is selected in turn, so the last one in the list ends up
			// selected; each also queues a replayed click.
			foreach (var regionDefinition in UnlockListener.RecentlyUnlockedRegionDefinitions)
			{
				if (regionNodeControllers.ContainsKey(regionDefinition))
				{
					var regionNodeController = regionNodeControllers[regionDefinition];
					SelectRegionNodeController(regionNodeController);
					regionNodeController.PlayRegionUnlockedParticle();
					MonoBehaviorSingleton<ExecuteQueue>.Instance.Enqueue(new RegionNodeClickExecutable(regionNodeController));
				}
			}
			// The unlocks are cleared after they are shown, so each one is played only once.
			UnlockListener.ClearRegionUnlocks();
		}
	}

	public void SetupRegionNodes()
	{
		foreach (var worldBackgroundDefinition in MetaData.Instance.worldBackgroundDefinitions.Values)
		{
			var regionGameObject = MonoBehaviorSingleton<GameObjectPool>.Instance.Retrieve(worldBackgroundDefinition.prefabName);
			
			// A background whose prefab the pool cannot supply is skipped; region prefabs below
			// must be retrievable and carry a RegionNodeController.
			if(regionGameObject != null)
			{
				regionGameObject.transform.SetParent(transform);
				regionGameObject.transform.position = new Vector3 (worldBackgroundDefinition.xPosition, worldBackgroundDefinition.yPosition, 0f);
			}
		}

		foreach (var regionDefinition in MetaData.Instance.regionDefinitions.Values)
		{
			var regionGameObject = MonoBehaviorSingleton<GameObjectPool>.Instance.Retrieve(regionDefinition.prefabName);
			regionGameObject.transform.SetParent(transform);
			// Region nodes sit at z 0.1 and backgrounds at z 0.
			regionGameObject.transform.position = new Vector3 (regionDefinition.xPosition, regionDefinition.yPosition, 0.1f);

			var regionNodeController = regionGameObject.GetComponent<RegionNodeController>();
			// The back-reference is set before anything else, since Clicked calls
			// SelectRegionNodeController on it.
			regionNodeController.worldMapController = this;
			// The setter loads the sprite and the name first; UpdateLock and UpdateStars then read
			// the same definition.
			regionNodeController.RegionDefinition = regionDefinition;
			regionNodeController.UpdateLock();
			regionNodeController.UpdateStars();
			regionNodeControllers[regionDefinition] = regionNodeController;
			
		}
		
		var lastSelectedRegionDefinition = User.Settings.LastSelectedRegionDefinition();
		if(lastSelectedRegionDefinition != null && regionNodeControllers.ContainsKey(lastSelectedRegionDefinition))
		{
			// A duration of 0 places the camera on the saved region at once instead of panning.
			SelectRegionNodeController(regionNodeControllers[lastSelectedRegionDefinition], 0f);
		}
	}

	public void SelectRegionNodeController(RegionNodeController regionNodeControllerSelected, float moveDuration = 0.25f)
	{
		if (regionNodeControllerSelected == null) { return; }

		// Saved so that SetupRegionNodes can reselect this region on the next visit.
		User.Settings.SetLastSelectedRegionDefinition(regionNodeControllerSelected.RegionDefinition);

		foreach(var regionNodeController in regionNodeControllers.Values)
		{
			// Only the chosen node's arrow is shown; every other node is deselected.
			regionNodeController.Selected = regionNodeController == regionNodeControllerSelected;
		}

		// The camera keeps its own z and moves only to the region's x and y.
		cameraMapController.MoveToPosition(new Vector3 (
			regionNodeControllerSelected.RegionDefinition.xPosition,
			regionNodeControllerSelected.RegionDefinition.yPosition,
			cameraMapController.transform.position.z
		), moveDuration);
	}

	public bool CameraMapEnabled
	{
		get
		{
			return _cameraMapEnabled;
		}
		set
		{
			_cameraMapEnabled = value;
			// The flag is copied to cameraMapController, so the two stay in step.
			cameraMapController.Enabled = value;
		}
	}
}
