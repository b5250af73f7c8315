/// <summary>
/// The battle itself. Each fixed step: the hero's death or the level goal ends the battle (the
/// game goes over); otherwise a met segment goal moves on to the next segment, one segment per
/// step, the last segment of a level staying until the level goal is met.
/// </summary>
public class GameOnState : GameState
{
    public GameOnState (GameController controller) : base (controller)
    {
        stateName = "Game On";
    }

    public override bool GameOn {
        get {return true;}
    }

    public override bool ShowHud {
        get {return true;}
    }

    /// <summary>
    /// The hero can't be hurt until he first acts or nothing is left in his targeting range.
    /// </summary>
    public override void Enter ()
    {
        GameController.playerController.initialInvulnerability = true;
        controller.RefreshAll ();
        controller.RefreshHudInput ();
        TutorialController.Instance.TriggerHeroTutorials (TutorialTriggerType.gameStart);
    }

    public override void FixedUpdate ()
    {
        if (!GameController.playerController.Alive || controller.LevelGoalMet) {
            controller.State = controller.gameOver;
            return;
        }

        if (controller.SegmentGoalMet && !controller.OnLastSegment)
            controller.GoToNextSegment ();
    }
}
