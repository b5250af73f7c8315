using System.Collections.Generic;

/// <summary>
/// The battle is over: the hero is dead or the level's goal is met. The battle's own speeds are
/// removed and the HUD hides; once GameController.ReadyToEnd (the field is clear and every drop has
/// landed) the battle ends. Either way the level's result is recorded (a loss as an attempt with no
/// stars), the report's gains are given and the result is sent to the server. A win (every endless
/// level ends as one) goes back to the regional map with the level info to open; a loss shows the
/// defeat dialog.
/// </summary>
public class GameOverState : GameState
{
	private bool ended;

	public GameOverState(GameController controller) : base(controller)
	{
		this.stateName = "Game Over";
	}

	public override bool GameOver
	{
		get
		{
			return true;
		}
	}

	public override void Enter()
	{
		this.ended = false;
		this.controller.UpdateTimeScaleMultiplier();
		this.controller.RefreshAll(true);
		this.controller.RefreshHudInput();
		if (this.controller.Winning && this.StarCount == LevelProgress.MaxStars)
		{
			this.controller.flawlessAnimatorActivator.Activate();
		}
	}

	public override void FixedUpdate()
	{
		if (!this.ended && this.controller.ReadyToEnd)
		{
			this.ended = true;
			this.End();
		}
	}

	/// <summary>
	/// A won level gives three stars when the hero lost no health, two when he lost at most half
	/// of it, one otherwise; a loss and an endless level give none.
	/// </summary>
	public int StarCount
	{
		get
		{
			if (!this.controller.Winning || Session.LevelDefinition.Endless)
			{
				return 0;
			}
			float healthLost = GameController.playerController.totalHealthDamage / GameController.playerController.MaxHealth;
			if (healthLost <= 0f)
			{
				return LevelProgress.MaxStars;
			}
			return healthLost <= 0.5f ? 2 : 1;
		}
	}

	private void End()
	{
		bool won = this.controller.Winning;
		int stars = this.StarCount;
		BattleReportBuilder battleReportBuilder = this.controller.battleReportBuilder;
		float time = battleReportBuilder.Duration;
		User.Instance.UpdateLevelProgress(Session.LevelDefinition.id, Session.GameDifficultyDefinition.id, stars, time, this.controller.SubwaveIndex, this.controller.Score);
		battleReportBuilder.CompleteReport(won);

		BattleResultCommand command = new BattleResultCommand();
		command.levelId = Session.LevelDefinition.id;
		command.gameDifficultyId = Session.GameDifficultyDefinition.id;
		command.won = won;
		command.stars = stars;
		command.time = time;
		command.subwave = this.controller.SubwaveIndex;
		command.score = this.controller.Score;
		command.heroName = User.Instance.currentHero;
		command.experience = battleReportBuilder.report.experience;
		command.rewardCounts = new Dictionary<string, int>(battleReportBuilder.rewardCounts);
		MonoBehaviorSingleton<RequestQueue>.Instance.AddRequest(command);

		if (won)
		{
			NavigationUtility.GoToPreGameScene();
		}
		else
		{
			DialogController.Get<LevelDefeatDialogController>().Show();
		}
	}
}
