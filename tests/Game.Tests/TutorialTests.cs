/*
 * Plays battle tutorials, map UI tutorials, quests and the daily mystery through Run's text
 * commands and asserts on the dialogs each step prints. Random.InitState fixes Unity's random
 * generator so battles unfold the same way each run. WinBattle taps until the log shows the
 * regional map and then requires a won battle result on the fake server. Find wraps
 * FindObjectOfType, and Highlights tells whether a showing highlight dialog covers a target's
 * position.
 */
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The in-battle tutorials, the map's UI tutorials, quests and the daily mystery, played from the host.
/// </summary>
public class TutorialTests : GameTest
{
	/// <summary>
	/// The printed prefix of the intro's first dialog.
	/// </summary>
	private const string IntroText = "opened TutorialDialogController: Strike when an enemy";

	/// <summary>
	/// Commands that start level one's battle from boot.
	/// </summary>
	private static readonly string[] LevelOne = { "click RegionNode", "click LevelNode", "press PlayButton", "tap left", "tap left" };

	[Fact]
	public void FirstLevelShowsTheIntroChainOnce()
	{
		Random.InitState(1);
		Boot();
		Run(LevelOne);
		string shown = Run("wait 5");
		Assert.Contains(IntroText, shown);
		Assert.Contains("opened LabelArrowDialogController", shown);
		Assert.Contains("opened FingerDialogController", shown);
		// During the intro the range indicator is highlighted and left and HUD input are blocked,
		// leaving only a right tap to move on.
		Assert.True(Highlights(Find<RangeIndicatorController>().gameObject));
		Assert.True(TutorialController.BlockLeftInput && !TutorialController.BlockRightInput && TutorialController.BlockHudInput);
		Assert.Contains("opened TutorialDialogController: Enemies come from both sides", Run("tap right"));
		Assert.Contains("closed TutorialDialogController", Run("press ContinueButton"));
		Assert.False(TutorialController.BlockHudInput);
		// Completion is recorded locally and sent to the server.
		Assert.Contains("intro", User.Instance.tutorialsCompleted);
		Assert.Contains(Server.Requests, r => r.name == "CompleteTutorialChainCommand" && r.json.Contains("intro"));
		WinBattle();
		// Back on the map, the level is played again with the intro done, so no tutorial dialog
		// opens.
		Run("press CloseButton", "drag 700 0", "click LevelNode", "press PlayButton", "tap left", "tap left");
		Assert.True(GameController.InGame);
		Assert.DoesNotContain("TutorialDialogController", Run("wait 5"));
	}

	[Fact]
	public void ShooterIntroPointsAtTheShooterWhollyOnScreen()
	{
		Random.InitState(1);
		Boot();
		// Level 1 won and the intro done, so level 2 starts without the intro chain.
		User.Instance.LevelProgress("1").Update(1, 3, 10.0, 0, 30);
		User.Instance.tutorialsCompleted.Add("intro");
		Run("click RegionNode", "click LevelNode#2", "press PlayButton");
		string shown = "";
		// Up to 60 rounds of alternating taps, about 0.6 s each, until a tutorial dialog is
		// printed.
		for (int i = 0; i < 60 && !shown.Contains("TutorialDialogController"); i++)
		{
			shown = Run("tap right", "wait 0.3", "tap left", "wait 0.3");
		}
		Assert.Contains("opened TutorialDialogController: Shooters fire bolts", shown);
		Vector3 shooter = Camera.main.WorldToScreenPoint(GameObject.Find("Shooter").transform.position);
		Rect frame = Find<HighlightDialogController>().ScreenRect;
		// The shooter lies inside the highlight frame, the arrow within one pixel of it, and the
		// frame inside the screen's width.
		Assert.InRange(shooter.x, frame.xMin, frame.xMax);
		Assert.InRange(Find<LabelArrowDialogController>().ScreenPosition.x, shooter.x - 1f, shooter.x + 1f);
		Assert.True(frame.xMin >= 0f && frame.xMax <= Screen.width);
		Assert.Contains("closed LabelArrowDialogController", Run("press ContinueButton"));
	}

	[Fact]
	public void CollectQuestTutorialLeadsToTheRewardOnce()
	{
		Boot();
		// Ten hits meet the quest's goal of 10, so it can be collected and the quest tutorial
		// starts on the map.
		User.Instance.QuestProgresses["q_hits"].count = 10;
		int coins = User.Instance.Items["coins"];
		NavigationUtility.GoToWorldMap();
		Assert.Contains("StoryBoard quests_enter", Run("wait 1"));
		Run("tap left");
		Assert.True(Highlights(Find<QuestButtonController>().container.gameObject));
		Assert.Contains("opened QuestDialogController: Land 10 hits | 10/10", Run("press QuestButton"));
		Assert.True(Highlights(Find<QuestCellController>().collectButton.gameObject));
		Assert.Contains("opened ItemsObtainedDialogController: Coins | x100", Run("press CollectButton"));
		// Collecting pays the 100 coins shown in the dialog.
		Assert.Equal(coins + 100, User.Instance.Items["coins"]);
		Assert.Contains("closed QuestDialogController", Run("press CloseButton", "wait 0.5"));
		Assert.Contains("CollectQuestTutorial", User.Instance.UITutorialsCompleted);
		Assert.Contains(Server.Requests, r => r.name == "CompleteUITutorialCommand" && r.json.Contains("CollectQuestTutorial"));
		// With the tutorial recorded, another quest's progress starts no story board.
		User.Instance.QuestProgresses["q_level"].count = 1;
		NavigationUtility.GoToWorldMap();
		Assert.DoesNotContain("StoryBoard", Run("wait 1"));
	}

	[Fact]
	public void DailyMysteryTutorialWaitsForBothButtonsAndCancelsWhenGone()
	{
		Boot();
		// Three stars on level 2 open the daily mystery on the maps.
		User.Instance.LevelProgress("2").Update(1, 3, 10.0, 0, 30);
		NavigationUtility.GoToWorldMap();
		Run("wait 1");
		Assert.True(Highlights(Find<DailyMysteryButtonController>().button.gameObject));
		Assert.Contains("opened DailyMysteryDialogController", Run("press DailyMysteryButton"));
		Assert.True(Highlights(Find<DailyMysteryDialogController>().collectButton.gameObject));
		// Moving the next mystery an hour ahead makes it unavailable, so the tutorial closes both
		// dialogs and records nothing.
		User.Instance.dailyMysteryInfo.nextDailyMysteryTime = Utility.ClientServerSkewedSecondsSince1970() + 3600.0;
		string cancelled = Run("wait 0.5");
		Assert.Contains("closed DailyMysteryDialogController", cancelled);
		Assert.Contains("closed HighlightDialogController", cancelled);
		Assert.Empty(User.Instance.UITutorialsCompleted);
		// Not recorded, so it runs again; the collect itself ends availability without cancelling.
		User.Instance.dailyMysteryInfo.nextDailyMysteryTime = 0.0;
		Run("wait 0.5", "press DailyMysteryButton");
		Assert.Contains("opened ItemsObtainedDialogController", Run("press CollectButton"));
		Run("press CloseButton", "wait 0.5");
		Assert.Contains("DailyMysteryTutorial", User.Instance.UITutorialsCompleted);
	}

	[Fact]
	public void DailyMysteryTutorialEndsWhenItsDialogCloses()
	{
		Boot();
		User.Instance.LevelProgress("2").Update(1, 3, 10.0, 0, 30);
		NavigationUtility.GoToWorldMap();
		Run("wait 1", "press DailyMysteryButton");
		// Closing the mystery dialog ends that step, the tutorial goes back to highlighting the
		// button, and nothing is recorded.
		Assert.Contains("closed HighlightDialogController", Run("press CloseButton", "wait 0.5"));
		Assert.True(Highlights(Find<DailyMysteryButtonController>().button.gameObject));
		Assert.Empty(User.Instance.UITutorialsCompleted);
	}

	[Fact]
	public void QuestCountsItsOwnEventsInBattleUpToItsGoal()
	{
		Random.InitState(1);
		Boot();
		User.Instance.tutorialsCompleted.Add("intro");
		QuestProgress hits = User.Instance.QuestProgresses["q_hits"];
		// A fresh level quest at 0 shows that battle hits count only toward the hit quest.
		QuestProgress levels = User.Instance.QuestProgresses["q_level"] = new QuestProgress { questName = "q_level" };
		hits.count = 7;
		Run(LevelOne);
		Assert.False(hits.Collectible);
		WinBattle();
		// Hits stop at the goal of 10 rather than adding the battle's full count.
		Assert.Equal(10, hits.count);
		Assert.True(hits.Collectible);
		Assert.Equal(0, levels.count);
	}

	[Fact]
	public void TriggersMatchWholeQueueAndChainEndsStartTheQueued()
	{
		Random.InitState(1);
		Boot();
		Run(LevelOne);
		TutorialController tutorials = TutorialController.Instance;
		// A trigger matches only when type, enemy, index, level and the flag all agree; changing
		// any one gives null.
		Assert.Equal("intro_1", tutorials.TriggeredTutorialDefinition(TutorialTriggerType.enemyInRange, "grunt", 0, "1", false).name);
		Assert.Null(tutorials.TriggeredTutorialDefinition(TutorialTriggerType.enemyInRange, "grunt", 0, null, false));
		Assert.Null(tutorials.TriggeredTutorialDefinition(TutorialTriggerType.enemyInRange, "grunt", 1, "1", false));
		Assert.Null(tutorials.TriggeredTutorialDefinition(TutorialTriggerType.enemyInRange, "grunt", 0, "1", true));
		// The shooter's intro waits for its parent chain, intro.
		Assert.Null(tutorials.TriggeredTutorialDefinition(TutorialTriggerType.enemyIntro, "shooter", 0, null, true));
		Assert.Contains(IntroText, Run("wait 5"));
		// Triggering the intro again queues a copy behind the running chain.
		tutorials.TriggerTutorial(TutorialTriggerType.enemyInRange, "grunt", 0, "1");
		// The shooter's chain is queued behind as well, its parent lifted for the trigger alone.
		TutorialDefinition shooter = MetaData.Instance.tutorialDefinitions["shooter_intro"];
		shooter.parentChainName = null;
		tutorials.TriggerTutorial(TutorialTriggerType.enemyIntro, "shooter", 0, null, true);
		shooter.parentChainName = "intro";
		// While the chain runs, taps that do not fit the current step print no dialog.
		Assert.DoesNotContain("Dialog", Run("tap left"));
		Assert.Contains("opened TutorialDialogController: Enemies come from both sides", Run("tap right"));
		Assert.True(TutorialController.BlockLeftInput && TutorialController.BlockRightInput);
		Assert.DoesNotContain("Dialog", Run("tap right", "tap left"));
		// The chain's end drops the queued copy of the finished intro and starts the shooter's step,
		// which keeps the HUD blocked until a level load drops it.
		string next = Run("press ContinueButton");
		Assert.DoesNotContain(IntroText, next);
		Assert.Contains("opened TutorialDialogController: Shooters fire bolts", next);
		Assert.True(TutorialController.BlockHudInput);
		Assert.Contains("intro", User.Instance.tutorialsCompleted);
		// A completed chain no longer triggers, while the shooter's now does.
		Assert.Null(tutorials.TriggeredTutorialDefinition(TutorialTriggerType.enemyInRange, "grunt", 0, "1", false));
		Assert.Equal("shooter_intro", tutorials.TriggeredTutorialDefinition(TutorialTriggerType.enemyIntro, "shooter", 0, null, true).name);
		// Loading the game scene clears the HUD block the shooter's step left on.
		MonoBehaviorSingleton<SceneController>.Instance.LoadGameScene();
		Assert.False(TutorialController.BlockHudInput);
	}

	[Fact]
	public void UITutorialsStartInOrderWhenNoDialogShowsAndSceneLoadsCancel()
	{
		Boot();
		Run("press QuestButton");
		User.Instance.QuestProgresses["q_hits"].count = 10;
		User.Instance.LevelProgress("2").Update(1, 3, 10.0, 0, 30);
		// While the quest dialog shows, no UI tutorial starts.
		Run("wait 1");
		Assert.False(UITutorialMasterController.Instance.TutorialActivated);
		Assert.Contains("StoryBoard quests_enter", Run("press CloseButton", "wait 1"));
		// Not being recorded, the quest tutorial starts again on the next map load.
		NavigationUtility.GoToWorldMap();
		Assert.Contains("StoryBoard quests_enter", Run("wait 1"));
		Assert.Empty(User.Instance.UITutorialsCompleted);
		// With the quest tutorial disabled, the next in order, the daily mystery's, starts
		// instead.
		MetaData.Instance.uiTutorialDefinitions["CollectQuestTutorial"].enabled = false;
		NavigationUtility.GoToWorldMap();
		Run("wait 1");
		Assert.True(Highlights(Find<DailyMysteryButtonController>().button.gameObject));
	}

	[Fact]
	public void UITutorialWaitsForTheQueueAndItsBoardEndsWithTheScene()
	{
		Boot();
		Run("click RegionNode");
		User.Instance.UpdateLevelProgress("1", 1, 3, 30, 0, 100);
		User.Instance.QuestProgresses["q_hits"].count = 10;
		NavigationUtility.GoToRegionalMap();
		string shown = Run("wait 1", "press CloseButton", "wait 1");
		// The story board starts only after the dialog opened on the map is closed.
		Assert.True(shown.IndexOf("StoryBoard quests_enter") > shown.IndexOf("pressed CloseButton"));
		Run("level 2", "press PlayButton", "wait 1");
		Assert.True(GameController.InGame);
		// Entering a battle clears the story board's children.
		Assert.Equal(0, MonoBehaviorSingleton<StoryBoardController>.Instance.transform.childCount);
	}

	private void WinBattle()
	{
		string played = "";
		// Up to 30 rounds of a right tap and a one-second wait.
		for (int i = 0; i < 30 && !played.Contains("scene: RegionalMap"); i++)
		{
			played = Run("tap right", "wait 1");
		}
		Assert.Contains(Server.Requests, r => r.name == "BattleResultCommand" && r.json.Contains("\"won\":true"));
	}

	private static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}

	private static bool Highlights(GameObject target)
	{
		HighlightDialogController highlight = Find<HighlightDialogController>();
		// Null means no highlight dialog exists; otherwise it must be showing and its rectangle
		// must hold the target's position.
		return highlight != null && highlight.Showing && highlight.ScreenRect.Contains(target.transform.position);
	}
}
