using System.Collections.Generic;
using UnityEngine;
using static HostKit;

/// <summary>
/// The world map and regional map scenes and the prefabs they place: region and level nodes, the
/// dotted path, backgrounds and unlock particles. Each map camera's height fits its map.
/// </summary>
public static class MapScenes
{
	public static void Register()
	{
		Engine.RegisterScene("WorldMap", WorldMap);
		Engine.RegisterScene("RegionalMap", RegionalMap);
		Engine.RegisterPrefab("RegionNode", RegionNode);
		Engine.RegisterPrefab("LevelNode", LevelNode);
		Engine.RegisterPrefab("MapConnectionNode", () => AddSprite("MapConnectionNode", null, "map_dot").gameObject);
		foreach (string name in new string[] { "WorldBackground", "ForestBackground", "DesertBackground" })
		{
			string sprite = name;
			Engine.RegisterPrefab(name, () => AddSprite(sprite, null, sprite).gameObject);
		}
		foreach (string name in new string[] { "MapNodeUnlock", "RegionUnlock" })
		{
			string particle = name;
			Engine.RegisterPrefab(name, () => AddWorld(particle, null).AddComponent<ParticleSystem>().gameObject);
		}
	}

	private static void WorldMap()
	{
		CameraMapController cameraMapController = AddSceneBasics(MapConstants.Instance.worldMapHeight / 2f).gameObject.AddComponent<CameraMapController>();
		// The region art is 6 by 4 units; the collider a node adds fits it.
		foreach (RegionDefinition regionDefinition in MetaData.Instance.regionDefinitions.Values)
		{
			Resources.Load<Sprite>(regionDefinition.sprite).bounds = new Bounds(Vector3.zero, new Vector3(6f, 4f, 0f));
		}
		WorldMapController worldMapController = new GameObject("WorldMap").AddComponent<WorldMapController>();
		worldMapController.cameraMapController = cameraMapController;
		Transform hud = AddScreen("Hud").transform;
		worldMapController.leaderboardStandingUIController = AddLeaderboard("Leaderboard", hud, 0f, 860f);
		AddMapButtons(hud);
	}

	private static void RegionalMap()
	{
		Camera camera = AddSceneBasics(Session.RegionDefinition.mapHeight / 2f);
		RegionalMapController regionalMapController = new GameObject("RegionalMap").AddComponent<RegionalMapController>();
		regionalMapController.cameraMapController = camera.gameObject.AddComponent<CameraMapController>();
		regionalMapController.cameraEffectsController = camera.gameObject.AddComponent<CameraEffectsController>();
		Transform hud = AddScreen("Hud").transform;
		regionalMapController.leaderboardStandingUIController = AddLeaderboard("Leaderboard", hud, 0f, 860f);
		WorldMapButtonController worldMapButton = AddUi<WorldMapButtonController>("WorldMapNavigation", hud, -420f, 860f);
		Wire(worldMapButton);
		regionalMapController.worldMapButtonObjects = new GameObject[] { worldMapButton.gameObject };
		regionalMapController.regionDifficultyUnlockedController = AddUi<RegionDifficultyUnlockedController>("DifficultyToast", hud, 0f, 600f);
		Wire(regionalMapController.regionDifficultyUnlockedController);
		Wire(AddUi<RegionAreaUnlockedController>("AreaToast", hud, 0f, 480f));
		AddMapButtons(hud);
	}

	/// <summary>
	/// The quest and daily mystery buttons at the bottom of a map's HUD.
	/// </summary>
	private static void AddMapButtons(Transform hud)
	{
		QuestButtonController quests = AddUi<QuestButtonController>("QuestButton", hud, 400f, -860f, 200f, 120f);
		Wire(quests, null, "container");
		Wire(quests, quests.container, "button");
		Wire(AddUi<DailyMysteryButtonController>("DailyMysteryButton", hud, -400f, -860f, 200f, 120f));
	}

	/// <summary>
	/// The clickable region: its art on the root (the collider the node adds fits it), the
	/// selection arrow, the lock, its name and "stars/maximum".
	/// </summary>
	private static GameObject RegionNode()
	{
		GameObject root = new GameObject("RegionNode");
		RegionNodeController node = root.AddComponent<RegionNodeController>();
		node.image = root.AddComponent<SpriteRenderer>();
		node.arrowSpriteRenderer = AddSprite("SelectedArrow", root.transform, "map_arrow", 0f, 2.5f);
		node.lockedSpriteRenderer = AddSprite("Lock", root.transform, "map_lock");
		node.regionNameText = AddWorldText("RegionName", root.transform, 0f, -1.5f).gameObject.AddComponent<TextLocalizer>();
		node.starCount = AddWorld("StarCount", root.transform, 0f, -2.5f);
		node.starText = AddWorldText("StarText", node.starCount.transform);
		return root;
	}

	/// <summary>
	/// A level node: the click box on the root, under "Offset" the locked and unlocked art, three
	/// star slots (earned and empty), the gate, the selection highlight, the play arrow and the
	/// level number, and the node's leaderboard standing.
	/// </summary>
	private static GameObject LevelNode()
	{
		GameObject root = new GameObject("LevelNode");
		LevelNodeController node = root.AddComponent<LevelNodeController>();
		node.clickCollider = AddBox(root, 1.5f, 1.5f);
		node.offsetGameObject = AddWorld("Offset", root.transform);
		Transform offset = node.offsetGameObject.transform;
		node.lockedNode = AddSprite("LockedNode", offset, "node_locked").gameObject;
		SpriteRenderer unlocked = AddSprite("UnlockedNode", offset, "node_unlocked");
		node.unlockedNode = unlocked.gameObject;
		node.coloredSpriteRenderers = new SpriteRenderer[] { unlocked };
		node.completedStarSprites = new List<SpriteRenderer>();
		node.unCompletedStarSprites = new List<SpriteRenderer>();
		for (int i = 0; i < 3; i++)
		{
			node.completedStarSprites.Add(AddSprite("Star" + (i + 1), offset, "star_full"));
			node.unCompletedStarSprites.Add(AddSprite("EmptyStar" + (i + 1), offset, "star_empty"));
		}
		node.gate = AddSprite("Gate", offset, "node_gate").gameObject;
		node.highlightGameObject = AddSprite("Highlight", offset, "node_highlight").gameObject;
		node.playArrow = AddSprite("PlayArrow", offset, "node_arrow", 0f, 1.2f).gameObject;
		node.levelText = AddWorldText("LevelText", offset);
		node.unlockParticlePosition = AddWorld("ParticlePosition", root.transform);
		node.leaderboardStandingUIController = AddLeaderboard("Leaderboard", root.transform, 0f, 1.6f);
		node.leaderboardStandingUIController.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
		return root;
	}
}
