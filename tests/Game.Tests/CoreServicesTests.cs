/*
 * Checks the services the screens rest on: boot to the world map, requests reaching Server,
 * localized strings, the CollectionUtility lookups, the ExecuteQueue's order and scene loads. The
 * queue tests enqueue Step objects through Queue, and each appends its name to executed when run.
 * A Step finishes only when its done flag is set, so the list shows the order the queue ran them
 * and whether it waited. SceneStarter starts a load from FixedUpdate, which puts it at a known
 * point in a frame.
 */
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Core services and the start: boot, requests, strings, lookups, the execute queue, scene loads.
/// </summary>
public class CoreServicesTests : GameTest
{
	/// <summary>
	/// Each Step made by Queue appends to this list when it executes.
	/// </summary>
	private readonly List<string> executed = new List<string>();

	[Fact]
	public void BootOpensTheWorldMapWithItsRegionNodes()
	{
		Boot();
		Assert.Contains("scene: WorldMap", output.ToString());
		string shown = Run("show WorldMap");
		Assert.Contains("RegionNode <RegionNodeController> sprite=region_forest", shown);
		Assert.Contains("RegionName \"Forest\"", shown);
		Assert.Contains("RegionNode <RegionNodeController> sprite=region_desert", shown);
	}

	[Fact]
	public void AnUpgradeReachesTheServerAndIsPrintedWithItsFields()
	{
		Boot();
		string printed = Run("click RegionNode", "click LevelNode", "press EquipButton", "press ArmorButton");
		// The printed request line and the last recorded request agree on name and JSON, and the
		// coin purchase for armor_1 was sent before them as its own PurchaseCommand.
		Assert.Contains("request: UpgradeArmorCommand {\"heroName\":\"Rook\"}", printed);
		ReceivedRequest last = Server.Requests[Server.Requests.Count - 1];
		Assert.Equal("UpgradeArmorCommand", last.name);
		Assert.Equal("{\"heroName\":\"Rook\"}", last.json);
		Assert.Contains(Server.Requests, request => request.name == "PurchaseCommand" && request.json.Contains("\"itemPriceId\":\"armor_1\""));
	}

	[Fact]
	public void TextsAreTheEnglishStringsWithArgumentsAndAMissingStringShowsItsKey()
	{
		Boot();
		Assert.Contains("Defeat 3 enemies", Run("click RegionNode", "click LevelNode"));
		// With the English entry removed, the hero detail shows the key hero_armor_build as it
		// stands, while other strings such as Build Module still resolve.
		MetaData.Instance.localizationMap["English"].Remove("hero_armor_build");
		string shown = Run("press EquipButton");
		Assert.Contains("| hero_armor_build |", shown);
		Assert.Contains("| Build Module |", shown);
	}

	[Fact]
	public void CollectionLookupsGiveTheirDefaultsAtTheEdges()
	{
		Dictionary<string, int> counts = new Dictionary<string, int> { { "a", 1 } };
		Assert.Equal(1, counts.ValueForKey("a", 5));
		// A missing key, a null key and a null dictionary all give the default 5.
		Assert.Equal(5, counts.ValueForKey("b", 5));
		Assert.Equal(5, counts.ValueForKey(null, 5));
		Assert.Equal(5, CollectionUtility.ValueForKey<string, int>(null, "a", 5));

		Dictionary<string, string> names = new Dictionary<string, string> { { "k", "v" } };
		string cached = null;
		string missing = null;
		// The first lookup fills cached and later ones return it, so the change to "w" is not
		// seen; a missing key gives the default "d" and leaves the cache null.
		Assert.Equal("v", names.CachedValueForKey(ref cached, "k"));
		names["k"] = "w";
		Assert.Equal("v", names.CachedValueForKey(ref cached, "k"));
		Assert.Equal("d", names.CachedValueForKey(ref missing, "none", "d"));
		Assert.Null(missing);

		List<int> levels = new List<int> { 100, 250 };
		// The second argument is returned past the end (index 2 gives -1), the third below zero
		// (-1 gives 7), and a null list gives the second.
		Assert.Equal(250, levels.ElementAtIndex(1, -1, 7));
		Assert.Equal(-1, levels.ElementAtIndex(2, -1, 7));
		Assert.Equal(7, levels.ElementAtIndex(-1, -1, 7));
		Assert.Equal(-1, CollectionUtility.ElementAtIndex<int>(null, 0, -1, 7));
		// With one default it serves both ends, and with none the element type's default, 0.
		Assert.Equal(4, levels.ElementAtIndex(2, 4));
		Assert.Equal(4, levels.ElementAtIndex(-1, 4));
		Assert.Equal(0, levels.ElementAtIndex(5));
		Assert.Equal(250, levels.LastElement(0));
		Assert.Equal(3, new List<int>().LastElement(3));
		// ClampedElementAtIndex takes the nearest end: -3 gives the first element and 9 the last.
		Assert.Equal(100, levels.ClampedElementAtIndex(-3));
		Assert.Equal(250, levels.ClampedElementAtIndex(9));

		// Called on null it creates and returns a dictionary; on an existing one it returns that
		// same instance.
		Dictionary<int, string> created = CollectionUtility.SetValueForKey<int, string>(null, 1, "x");
		Assert.Equal("x", created[1]);
		Assert.Same(created, created.SetValueForKey(2, "y"));
		Assert.Equal(2, created.Count);
	}

	[Fact]
	public void TheQueueRunsOneAtATimeByPriorityThenQueueOrder()
	{
		ExecuteQueue queue = MonoBehaviorSingleton<ExecuteQueue>.Instance;
		Step first = Queue("first");
		first.completesAtOnce = true;
		Step second = Queue("second");
		Step urgent = Queue("urgent", 1);
		Step blocked = Queue("blocked", 5);
		blocked.ready = false;
		// Priority 1 makes urgent run before first and second, though they were queued earlier.
		// Blocked has priority 5 but cannot execute, so it never runs, and the others are not held
		// up by it. While urgent is not done, two frames run nothing else.
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(new[] { "urgent" }, executed);
		urgent.done = true;
		// First completes as soon as it runs, so second follows within the same two frames.
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(new[] { "urgent", "first", "second" }, executed);
		// "second" is running and first of its type, so the lookup finds it.
		Assert.Same(second, queue.ExecutableOfType<Step>());
	}

	[Fact]
	public void ASceneLoadDropsWhatDoesNotPersistAndStartsOnlyWhatRunsBetweenScenes()
	{
		Engine.RegisterScene("Next", () => { });
		SceneStarter starter = new GameObject("Starter").AddComponent<SceneStarter>();
		ExecuteQueue queue = MonoBehaviorSingleton<ExecuteQueue>.Instance;
		// Dropped has the highest priority, so its absence from executed shows that the load
		// removed it.
		Engine.Frame();
		Queue("dropped", 2);
		Step later = Queue("later", 1, true);
		Step between = Queue("between", 0, true, true);
		// The starter loads in the next frame's fixed step, before the queue's Update.
		starter.scene = "Next";
		Engine.Frame();
		// Between persists and runs between scenes, so it runs in the load's frame. Later persists
		// but waits for it and is the only Step left queued.
		Assert.Equal(new[] { "between" }, executed);
		Assert.Same(later, queue.ExecutableOfType<Step>());
		between.done = true;
		Engine.Frame();
		Assert.Equal(new[] { "between", "later" }, executed);
	}

	[Fact]
	public void PreLevelLoadIsRaisedBeforeTheLoadWhileTheOldSceneLives()
	{
		Boot();
		SceneController controller = MonoBehaviorSingleton<SceneController>.Instance;
		List<string> seen = new List<string>();
		// Recording the current scene and whether WorldMapController still exists shows when
		// PreLevelLoad fires relative to the load.
		controller.PreLevelLoad += () => seen.Add(controller.CurrentScene + " " + (Object.FindObjectOfType<WorldMapController>() != null));
		Run("click RegionNode");
		// The handler ran once, while the world map was still the current scene and still loaded.
		Assert.Equal(new[] { "WorldMap True" }, seen);
		Assert.Equal("RegionalMap", SceneManager.GetActiveScene().name);
		Assert.Equal("RegionalMap", controller.CurrentScene);
		// After the load, CurrentScene and LastScene have moved on one step.
		Assert.Equal("WorldMap", controller.LastScene);
	}

	/// <summary>
	/// Defaults: priority 0, dropped at a scene load, and not run between scenes.
	/// </summary>
	private Step Queue(string name, int priority = 0, bool persists = false, bool betweenScenes = false)
	{
		Step step = new Step { log = executed, name = name, priority = priority, persists = persists, betweenScenes = betweenScenes };
		MonoBehaviorSingleton<ExecuteQueue>.Instance.Enqueue(step);
		return step;
	}

	/// <summary>
	/// The queue runs it only while ready is set, and it counts as completed once done is true,
	/// either at once through completesAtOnce or when the test sets done later.
	/// </summary>
	private class Step : Executable
	{
		public List<string> log;
		public string name;
		public int priority;
		public bool ready = true, done, completesAtOnce, persists, betweenScenes;

		public void Execute()
		{
			log.Add(name);
			done = completesAtOnce;
		}

		public bool Completed => done;
		public bool CanExecute => ready;
		public bool PersistsBetweenScenes => persists;
		public int Priority => priority;
		public bool ExecutesBetweenScenes => betweenScenes;
	}

	private class SceneStarter : MonoBehaviour
	{
		public string scene;

		/// <summary>
		/// Scene is cleared after the call, so each assignment starts one load.
		/// </summary>
		private void FixedUpdate()
		{
			if (scene != null)
			{
				MonoBehaviorSingleton<SceneController>.Instance.LoadScene(scene);
				scene = null;
			}
		}
	}
}
