/*
 * Builds the battle in code: the "Game" scene, plus each object the battle creates by name, by
 * registering a builder with Engine under that name. Register is the entry point, and the builders
 * run only when their name is asked for. Each builder makes sprites, hit boxes, world objects or
 * UI objects through HostKit, adds the game's components, and fills their fields with the children
 * it just made. BuildGame connects the HUD to GameController by adding a CanvasGroup to each HUD
 * section and appending it to the matching GameController list. Shared helpers (Clips, AddText,
 * AddBanner, AddContent, AddDialog, AddCosts) keep the enemy, hero and dialog builders consistent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle as the build holds it: the "Game" scene (GameController with its camera and HUD) and
/// the prefabs the battle loads by name: heroes, enemies, the bolt, the boulder, the goal marker,
/// floating texts, drops, the pause and defeat dialogs and the tutorial's dialogs.
/// </summary>
public static class BattleScenes
{
	public static void Register()
	{
		// The scene name is bound to a method group, while most prefabs are bound to lambdas so
		// each name fixes its own arguments to a shared builder.
		Engine.RegisterScene("Game", BuildGame);
		Engine.RegisterPrefab("Rook", () => BuildHero("Rook"));
		Engine.RegisterPrefab("Vex", () => BuildHero("Vex"));
		// Grunt and Shooter are 2 units tall and Brute is 3. Only Shooter passes ranged as true,
		// so only it gets an emit point.
		Engine.RegisterPrefab("Grunt", () => BuildEnemy("Grunt", 2f, false));
		Engine.RegisterPrefab("Shooter", () => BuildEnemy("Shooter", 2f, true));
		Engine.RegisterPrefab("Brute", () => BuildEnemy("Brute", 3f, false));
		Engine.RegisterPrefab("Bolt", BuildBolt);
		// The boulder is built inline: a "boulder" sprite with a 1 by 1 box and a BallController
		// on the same object.
		Engine.RegisterPrefab("Boulder", () => HostKit.AddBox(HostKit.AddSprite("Boulder", null, "boulder").gameObject, 1f, 1f).gameObject.AddComponent<BallController>().gameObject);
		Engine.RegisterPrefab("goal", () => HostKit.AddSprite("goal", null, "goal").gameObject);
		// The three floating-text prefabs share one builder and differ only in the name they are
		// registered and built under.
		foreach (string text in new string[] { "CallOutText", "DamageText", "CriticalDamageText" })
		{
			// Each lambda captures this local, so each registered prefab builds an object carrying
			// its own name.
			string name = text;
			Engine.RegisterPrefab(name, () => HostKit.AddWorldText(name, null).gameObject.AddComponent<TextLocalizer>().gameObject);
		}
		Engine.RegisterPrefab("DropController", () => HostKit.AddSprite("DropController", null, "drop").gameObject.AddComponent<DropController>().gameObject);
		Engine.RegisterPrefab("PauseGameDialogController", BuildPauseDialog);
		Engine.RegisterPrefab("LevelDefeatDialogController", BuildDefeatDialog);
		Engine.RegisterPrefab("TutorialDialogController", BuildTutorialDialog);
		Engine.RegisterPrefab("HighlightDialogController", BuildHighlightDialog);
		Engine.RegisterPrefab("LabelArrowDialogController", BuildLabelArrowDialog);
		Engine.RegisterPrefab("FingerDialogController", BuildFingerDialog);
	}

	/// <summary>
	/// One clip setting per name, each a placeholder clip of that name.
	/// </summary>
	private static List<AudioClipSetting> Clips(params string[] names)
	{
		// The list keeps the order of names, so a hero's attacks list holds attack1 before
		// attack2.
		List<AudioClipSetting> clips = new List<AudioClipSetting>();
		foreach (string name in names)
		{
			AudioClipSetting setting = new AudioClipSetting();
			// The name is used as a Resources path, so each clip is found by that name alone.
			setting.audioClip = Resources.Load<AudioClip>(name);
			clips.Add(setting);
		}
		return clips;
	}

	private static GameObject BuildHero(string name)
	{
		// The lowercased name is the stem of every sprite and clip this hero uses. For example,
		// "Rook" gives "rook", "rook_attack1" and "rook_armor".
		string clip = name.ToLowerInvariant();
		GameObject hero = HostKit.AddSprite(name, null, clip).gameObject;
		// The hero's box is 1 wide and 2 tall; enemies use the same width with their own height.
		HostKit.AddBox(hero, 1f, 2f);
		hero.AddComponent<Animator>();
		hero.AddComponent<HueShift>();
		PlayerController playerController = hero.AddComponent<PlayerController>();
		// PlayerInput and the animator interface live on the hero object itself, and the
		// controller is given them directly.
		playerController.playerInput = hero.AddComponent<PlayerInput>();
		playerController.animatorInterface = hero.AddComponent<PlayerAnimatorInterface>();
		hero.AddComponent<PlayerPoolFactory>();
		// Each sound slot is a one-clip list built from the stem, except attacks, which holds two.
		PlayerSounds sounds = new PlayerSounds();
		sounds.attacks = Clips(clip + "_attack1", clip + "_attack2");
		sounds.daze = Clips(clip + "_daze");
		sounds.death = Clips(clip + "_death");
		sounds.levelWindUp = Clips(clip + "_level_up");
		sounds.levelWindDown = Clips(clip + "_level_down");
		sounds.revive = Clips(clip + "_revive");
		sounds.stagger = Clips(clip + "_stagger");
		sounds.ultraWindUp = Clips(clip + "_ultra_up");
		sounds.ultraWindDown = Clips(clip + "_ultra_down");
		sounds.victory = Clips(clip + "_victory");
		playerController.playerSounds = sounds;
		playerController.playerParticles = new PlayerParticles();
		// NonScaling is a child of the hero. The debug billboard hangs under it, 3 units up,
		// rather than directly under the hero.
		playerController.nonScalingParent = HostKit.AddWorld("NonScaling", hero.transform);
		// The armored and unarmored looks are one-element arrays whose sprites are named stem plus
		// "_armor" and stem plus "_plain".
		playerController.armoredObjects = new GameObject[] { HostKit.AddSprite("Armor", hero.transform, clip + "_armor").gameObject };
		playerController.unarmoredObjects = new GameObject[] { HostKit.AddSprite("Plain", hero.transform, clip + "_plain").gameObject };
		DebugListViewScript billboard = HostKit.AddWorld("DebugBillboard", playerController.nonScalingParent.transform, 0f, 3f).AddComponent<DebugListViewScript>();
		billboard.textField1 = HostKit.AddWorldText("StateText", billboard.transform);
		return hero;
	}

	/// <summary>
	/// An enemy with its health bar over its head; a ranged one fires from its emit point.
	/// </summary>
	private static GameObject BuildEnemy(string name, float height, bool ranged)
	{
		// The sprite name is the lowercased prefab name, for example "Brute" gives "brute".
		GameObject enemy = HostKit.AddSprite(name, null, name.ToLowerInvariant()).gameObject;
		// Every enemy built here carries the "Enemy" tag.
		enemy.tag = "Enemy";
		HostKit.AddBox(enemy, 1f, height);
		EnemyController enemyController = enemy.AddComponent<EnemyController>();
		if (ranged)
		{
			// The emit point sits at 60% of the height, so for Shooter (height 2) it is at y 1.2.
			enemyController.projectileEmitPosition = HostKit.AddWorld("EmitPosition", enemy.transform, 0f, height * 0.6f).transform;
		}
		// The health bar floats 0.3 above the head: y 2.3 for Grunt and Shooter, 3.3 for Brute. It
		// is 1.2 by 0.3 in size and is marked as being in world space.
		EnemyHealthBarController healthBar = HostKit.AddUi<EnemyHealthBarController>("HealthBar", enemy.transform, 0f, height + 0.3f, 1.2f, 0.3f);
		healthBar.actorController = enemyController;
		healthBar.inWorldSpace = true;
		// The health text is a Text component on the bar's own object, not on a child.
		healthBar.healthText = healthBar.gameObject.AddComponent<Text>();
		return enemy;
	}

	private static GameObject BuildBolt()
	{
		GameObject bolt = HostKit.AddSprite("Bolt", null, "bolt").gameObject;
		HostKit.AddBox(bolt, 0.5f, 0.5f);
		// The bolt carries its own ProjectilePoolFactory, which holds the hit, deflect and emit
		// sounds.
		ProjectilePoolFactory factory = bolt.AddComponent<ProjectilePoolFactory>();
		ProjectileSounds sounds = new ProjectileSounds();
		sounds.attacks = Clips("bolt_hit");
		sounds.deflects = Clips("bolt_deflect");
		sounds.emits = Clips("bolt_emit");
		factory.projectileSounds = sounds;
		factory.projectileParticles = new ProjectileParticles();
		// Trail renderers and coloured particle systems are set to empty arrays rather than left
		// unset.
		factory.trailRenderers = new TrailRenderer[0];
		factory.coloredParticleSystems = new ParticleSystem[0];
		return bolt;
	}

	/// <summary>
	/// A UI object holding a text.
	/// </summary>
	private static Text AddText(string name, Transform parent, float x, float y)
	{
		// Every text made this way is 300 by 60, placed at x and y under its parent.
		return HostKit.AddUi<Text>(name, parent, x, y, 300f, 60f);
	}

	private static void AddGroup(GameObject gameObject, List<CanvasGroup> groups)
	{
		// The CanvasGroup is added to the object and appended to the given GameController list, so
		// each list's order follows the order of these calls.
		groups.Add(gameObject.AddComponent<CanvasGroup>());
	}

	/// <summary>
	/// A banner played by its AnimatorActivator.
	/// </summary>
	private static AnimatorActivator AddBanner(string name, Transform parent, float y, string trigger)
	{
		// Banners are 800 by 120 and centred horizontally; only y and the trigger string differ
		// between them.
		GameObject banner = HostKit.AddUi(name, parent, 0f, y, 800f, 120f);
		banner.AddComponent<Animator>();
		AnimatorActivator activator = banner.AddComponent<AnimatorActivator>();
		activator.trigger = trigger;
		return activator;
	}

	/// <summary>
	/// A content object under owner, hidden until its controller shows it.
	/// </summary>
	private static GameObject AddContent(GameObject owner)
	{
		GameObject content = HostKit.AddUi("Content", owner.transform, 0f, 0f, 800f, 200f);
		// Content starts inactive, so anything parented under it stays hidden until the content
		// object is activated.
		content.SetActive(false);
		return content;
	}

	/// <summary>
	/// The battle scene. Objects the game looks up by type or name (the HUD parts, "TopRightHud")
	/// are built here; the hero comes from his prefab when GameController wakes, and the obstacle
	/// tracking and spawning are added by GameController itself.
	/// </summary>
	private static void BuildGame()
	{
		// The camera comes from AddSceneBasics with 5 as its argument, and CameraEffectsController
		// is added to that camera's object.
		Camera camera = HostKit.AddSceneBasics(5f);
		CameraEffectsController cameraEffectsController = camera.gameObject.AddComponent<CameraEffectsController>();
		GameObject environment = HostKit.AddSprite("Environment", null, "battle_background", 0f, 0f).gameObject;
		GameObject playerTrackingObjects = HostKit.AddWorld("PlayerTrackingObjects", null);

		// GameController and EndlessWaveController share one plain GameObject, and the wave
		// controller is assigned to GameController directly.
		GameObject controllerObject = new GameObject("GameController");
		GameController gameController = controllerObject.AddComponent<GameController>();
		gameController.endlessWaveController = controllerObject.AddComponent<EndlessWaveController>();
		gameController.cameraEffectsController = cameraEffectsController;
		gameController.environmentGameObject = environment;
		gameController.playerTrackingObjects = playerTrackingObjects;

		GameObject canvas = HostKit.AddScreen("HudCanvas");
		Transform hud = canvas.transform;
		// The whole HUD canvas goes into hudCanvasGroups; each section below also gets its own
		// group in a separate list.
		AddGroup(canvas, gameController.hudCanvasGroups);

		// The top-left section holds the hero portrait, the player health bar and the combo meter.
		GameObject topLeft = HostKit.AddUi("TopLeftHud", hud, -320f, 820f, 400f, 240f);
		AddGroup(topLeft, gameController.topLeftCanvasGroups);
		gameController.heroImageSimpleEffectController = HostKit.AddImage("HeroImage", topLeft.transform, "hero_portrait", -140f, 40f, 100f, 100f).gameObject.AddComponent<SimpleEffectController>();
		PlayerHealthBarController playerHealthBar = HostKit.AddUi<PlayerHealthBarController>("PlayerHealthBar", topLeft.transform, 60f, 40f, 300f, 120f);
		AddGroup(playerHealthBar.gameObject, gameController.playerHealthCanvasGroups);
		playerHealthBar.healthText = AddText("HealthText", playerHealthBar.transform, 0f, 25f);
		playerHealthBar.armorText = AddText("ArmorText", playerHealthBar.transform, 0f, -25f);
		ComboMeterController comboMeter = HostKit.AddUi<ComboMeterController>("ComboMeter", topLeft.transform, 0f, -80f, 300f, 80f);
		// The combo meter's content is made with AddUi, not AddContent, so it is not deactivated
		// here.
		comboMeter.content = HostKit.AddUi("Content", comboMeter.transform, 0f, 0f, 300f, 80f);
		comboMeter.comboText = AddText("ComboText", comboMeter.content.transform, 0f, 0f);

		GameObject topRight = HostKit.AddUi("TopRightHud", hud, 320f, 800f, 400f, 280f);
		// The top-right section can be highlighted, with its label set to be drawn upside down.
		topRight.AddComponent<InGameHighlightableRectTransform>().labelUpsideDown = true;
		AddGroup(topRight, gameController.topRightCanvasGroups);
		GameObject interactable = HostKit.AddUi("Interactable", topRight.transform, 140f, 100f, 100f, 80f);
		AddGroup(interactable, gameController.interactableCanvasGroups);
		gameController.pauseButton = HostKit.AddButton("PauseButton", interactable.transform, null, 0f, 0f, 80f, 80f);
		// Some rows share a position: Stars and Score both sit at (-60, 100), Wave and
		// GameDifficultyText at (-60, 40), and AutoPlayText and SpeedRow at (-60, -20).
		gameController.starsGameObject = HostKit.AddImage("Stars", topRight.transform, "stars", -60f, 100f, 200f, 60f).gameObject;
		gameController.scoreGameObject = HostKit.AddUi("Score", topRight.transform, -60f, 100f, 200f, 60f);
		gameController.scoreText = HostKit.AddLabel("ScoreText", gameController.scoreGameObject.transform);
		gameController.waveGameObject = HostKit.AddUi("Wave", topRight.transform, -60f, 40f, 200f, 60f);
		gameController.waveText = HostKit.AddLabel("WaveText", gameController.waveGameObject.transform);
		gameController.gameDifficultyText = HostKit.AddLabel("GameDifficultyText", topRight.transform, -60f, 40f);
		gameController.autoPlayText = HostKit.AddLabel("AutoPlayText", topRight.transform, -60f, -20f, "AUTO");
		gameController.speedRowGameObject = HostKit.AddUi("SpeedRow", topRight.transform, -60f, -20f, 200f, 60f);
		gameController.timeScaleText = HostKit.AddLabel("TimeScaleText", gameController.speedRowGameObject.transform);
		// The DropText object serves as both the drop counter and the dropFlyTo target.
		DropTextController dropText = HostKit.AddUi<DropTextController>("DropText", topRight.transform, 0f, -80f, 300f, 60f);
		dropText.countText = dropText.gameObject.AddComponent<Text>();
		gameController.dropTextController = dropText;
		gameController.dropFlyTo = dropText.gameObject;
		gameController.leaderboardStandingUIController = HostKit.AddLeaderboard("Leaderboard", topRight.transform, 0f, -160f);

		// The goal meter sits at y 640, the same height as AttackCountDown below.
		GoalMeter goalMeter = HostKit.AddUi<GoalMeter>("GoalMeter", hud, 0f, 640f, 500f, 80f);
		AddGroup(goalMeter.gameObject, gameController.goalMeterCanvasGroups);
		goalMeter.goalText = goalMeter.gameObject.AddComponent<Text>();

		// The range meter spans the bottom of the HUD. Left and right indicators sit at x -320 and
		// 320 with the ability between them, and each Text is on the same object as its
		// highlightable.
		RangeIndicatorController rangeMeter = HostKit.AddUi<RangeIndicatorController>("RangeMeter", hud, 0f, -760f, 960f, 160f);
		AddGroup(rangeMeter.gameObject, gameController.rangeMeterCanvasGroups);
		rangeMeter.leftRangeIndicatorController = HostKit.AddUi<InGameHighlightableRectTransform>("LeftRange", rangeMeter.transform, -320f, 0f, 300f, 120f);
		rangeMeter.leftText = rangeMeter.leftRangeIndicatorController.gameObject.AddComponent<Text>();
		rangeMeter.rightRangeIndicatorController = HostKit.AddUi<InGameHighlightableRectTransform>("RightRange", rangeMeter.transform, 320f, 0f, 300f, 120f);
		rangeMeter.rightText = rangeMeter.rightRangeIndicatorController.gameObject.AddComponent<Text>();
		rangeMeter.ability = HostKit.AddUi<InGameHighlightableRectTransform>("Ability", rangeMeter.transform, 0f, 0f, 200f, 120f);
		rangeMeter.abilityText = rangeMeter.ability.gameObject.AddComponent<Text>();

		// The ability description, combo callout and countdown each put their texts under hidden
		// content made by AddContent.
		ActivateAbilityDescriptionController abilityDescription = HostKit.AddUi<ActivateAbilityDescriptionController>("AbilityDescription", hud, 0f, 300f, 800f, 200f);
		abilityDescription.content = AddContent(abilityDescription.gameObject);
		abilityDescription.nameText = AddText("NameText", abilityDescription.content.transform, 0f, 40f);
		abilityDescription.descriptionText = AddText("DescriptionText", abilityDescription.content.transform, 0f, -40f);
		gameController.activateAbilityDescriptionController = abilityDescription;
		ComboCalloutController comboCallout = HostKit.AddUi<ComboCalloutController>("ComboCallout", hud, 0f, 450f, 800f, 200f);
		comboCallout.content = AddContent(comboCallout.gameObject);
		comboCallout.calloutText = AddText("CalloutText", comboCallout.content.transform, 0f, 0f);
		gameController.comboCalloutController = comboCallout;
		AttackCountDownController attackCountDown = HostKit.AddUi<AttackCountDownController>("AttackCountDown", hud, 0f, 640f, 800f, 200f);
		attackCountDown.content = AddContent(attackCountDown.gameObject);
		attackCountDown.countDownText = AddText("CountDownText", attackCountDown.content.transform, 0f, 0f);
		gameController.attackCountDownController = attackCountDown;

		AnimatorActivator levelDescriptionBanner = AddBanner("LevelDescription", hud, 200f, "Activate");
		// The level description banner gets a duration of 2; the other banners keep whatever
		// AnimatorActivator defaults to.
		levelDescriptionBanner.duration = 2f;
		LevelDescriptionController levelDescription = levelDescriptionBanner.gameObject.AddComponent<LevelDescriptionController>();
		levelDescription.animatorActivator = levelDescriptionBanner;
		levelDescription.descriptionText = HostKit.AddLabel("DescriptionText", levelDescriptionBanner.transform);
		gameController.levelDescriptionController = levelDescription;
		// The crit, flawless and boss banners are stacked at y 100, 0 and -100, each with its own
		// trigger.
		gameController.critAnimatorActivator = AddBanner("CritBanner", hud, 100f, "Crit");
		gameController.flawlessAnimatorActivator = AddBanner("FlawlessBanner", hud, 0f, "Flawless");
		gameController.bossApproachingAnimatorActivator = AddBanner("BossApproachingBanner", hud, -100f, "BossApproaching");
		// The hyper and normal frames are both full-size 1080 by 1920 images covering the HUD.
		gameController.gameStateHyperGameObject = HostKit.AddImage("HyperFrame", hud, "hyper_frame", 0f, 0f, 1080f, 1920f).gameObject;
		gameController.gameStateNonHyperGameObject = HostKit.AddImage("NormalFrame", hud, "normal_frame", 0f, 0f, 1080f, 1920f).gameObject;
	}

	/// <summary>
	/// A dialog's root covering the screen, with its title.
	/// </summary>
	private static T AddDialog<T>(string title) where T : Component
	{
		// The root is named after the controller type, for example "PauseGameDialogController".
		// The controller is added after its background and title exist.
		GameObject root = HostKit.AddScreen(typeof(T).Name);
		HostKit.AddImage("Background", root.transform, "dialog_background", 0f, 0f, 900f, 1200f);
		HostKit.AddLabel("Title", root.transform, 0f, 500f, title);
		return root.AddComponent<T>();
	}

	private static GameObject BuildPauseDialog()
	{
		PauseGameDialogController dialog = AddDialog<PauseGameDialogController>("Paused");
		// Resume is the pause dialog's only button, wired to the dialog's handler.
		HostKit.AddButton("ResumeButton", dialog.transform, dialog.OnResumeButtonPressed, 0f, -200f);
		return dialog.gameObject;
	}

	/// <summary>
	/// Cost slots of a price: each text and icon its own object, side by side.
	/// </summary>
	private static void AddCosts(Transform parent, float y, out TextLocalizer[] texts, out Image[] icons)
	{
		// There are always exactly two cost slots. Icons sit at x -120 + 240i and texts at -40 +
		// 240i, so slot 0 has its icon at -120 and text at -40, and slot 1 has its icon at 120 and
		// text at 200.
		texts = new TextLocalizer[2];
		icons = new Image[2];
		for (int i = 0; i < 2; i++)
		{
			icons[i] = HostKit.AddImage("CostIcon" + i, parent, null, -120f + 240f * i, y, 50f, 50f);
			texts[i] = HostKit.AddLabel("CostText" + i, parent, -40f + 240f * i, y);
		}
	}

	/// <summary>
	/// The defeat dialog. Replay wires itself in Show; continue and the mystery are wired here.
	/// </summary>
	private static GameObject BuildDefeatDialog()
	{
		LevelDefeatDialogController dialog = AddDialog<LevelDefeatDialogController>("Defeat");
		Transform root = dialog.transform;
		// The reward container and the speed row sit above the mystery block, at y 300 and 100.
		dialog.rewardContainer = HostKit.AddUi("RewardContainer", root, 0f, 300f, 800f, 300f);
		dialog.speedGameObject = HostKit.AddUi("Speed", root, 0f, 100f, 800f, 80f);
		dialog.speedTypeText = HostKit.AddLabel("SpeedTypeText", dialog.speedGameObject.transform, -150f, 0f);
		dialog.speedPercentageText = HostKit.AddLabel("SpeedPercentageText", dialog.speedGameObject.transform, 150f, 0f);

		dialog.mysteryContainer = HostKit.AddUi("Mystery", root, 0f, -100f, 800f, 250f);
		Transform mystery = dialog.mysteryContainer.transform;
		dialog.mysteryIcon = HostKit.AddImage("MysteryIcon", mystery, null, -300f, 50f);
		dialog.mysteryName = HostKit.AddLabel("MysteryName", mystery, 0f, 80f);
		dialog.mysteryDescription1 = HostKit.AddLabel("MysteryDescription", mystery, 0f, 20f);
		// The mystery button calls PurchaseMystery, and its two cost slots are parented under the
		// button.
		Button mysteryButton = HostKit.AddButton("MysteryButton", mystery, dialog.PurchaseMystery, 0f, -70f, 500f, 80f);
		AddCosts(mysteryButton.transform, 0f, out dialog.mysteryCostAmounts, out dialog.mysteryCostIcons);

		dialog.replayButton = HostKit.AddButton("ReplayButton", root, null, 200f, -400f, 400f, 100f);
		// The replay price uses the same two-slot layout, parented under the replay button.
		AddCosts(dialog.replayButton.transform, 0f, out dialog.replayCostAmounts, out dialog.replayCostIcons);
		dialog.energyPanel = HostKit.AddImage("EnergyPanel", root, "energy_panel", 0f, -520f, 400f, 60f).gameObject;
		// Continue sits at x -200, mirroring Replay at 200 on the same row.
		HostKit.AddButton("ContinueButton", root, dialog.OnContinueButtonPressed, -200f, -400f, 300f, 100f);
		return dialog.gameObject;
	}

	private static GameObject BuildTutorialDialog()
	{
		// Unlike the pause and defeat dialogs, the tutorial dialogs are built with AddScreen
		// directly, with no background or title.
		TutorialDialogController dialog = HostKit.AddScreen("TutorialDialogController").AddComponent<TutorialDialogController>();
		// The message and the continue button are children of the panel, which sits at y 600.
		dialog.panel = HostKit.AddUi<RectTransform>("Panel", dialog.transform, 0f, 600f, 900f, 300f);
		dialog.messageText = HostKit.AddLabel("MessageText", dialog.panel, 0f, 40f);
		dialog.continueButton = HostKit.AddButton("ContinueButton", dialog.panel, null, 0f, -90f);
		return dialog.gameObject;
	}

	private static GameObject BuildHighlightDialog()
	{
		HighlightDialogController dialog = HostKit.AddScreen("HighlightDialogController").AddComponent<HighlightDialogController>();
		// Both highlight shapes are children of the dialog and are handed over as their
		// RectTransforms.
		dialog.rectangleHighlight = HostKit.AddImage("RectangleHighlight", dialog.transform, "highlight_rectangle").rectTransform;
		dialog.circleHighlight = HostKit.AddImage("CircleHighlight", dialog.transform, "highlight_circle").rectTransform;
		return dialog.gameObject;
	}

	private static GameObject BuildLabelArrowDialog()
	{
		LabelArrowDialogController dialog = HostKit.AddScreen("LabelArrowDialogController").AddComponent<LabelArrowDialogController>();
		// The arrow image is 60 by 100; the label text sits beside it under the same root.
		dialog.arrow = HostKit.AddImage("Arrow", dialog.transform, "label_arrow", 0f, 0f, 60f, 100f).rectTransform;
		dialog.labelText = HostKit.AddLabel("LabelText", dialog.transform);
		return dialog.gameObject;
	}

	private static GameObject BuildFingerDialog()
	{
		FingerDialogController dialog = HostKit.AddScreen("FingerDialogController").AddComponent<FingerDialogController>();
		// The two fingers are mirrored at x -270 and 270, both at y -500.
		dialog.leftFinger = HostKit.AddImage("LeftFinger", dialog.transform, "finger", -270f, -500f).gameObject;
		dialog.rightFinger = HostKit.AddImage("RightFinger", dialog.transform, "finger", 270f, -500f).gameObject;
		return dialog.gameObject;
	}
}
