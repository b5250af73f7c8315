/// <summary>
/// The hero is dead: he does nothing, nothing more reaches him and enemies stop acting on him.
/// </summary>
public class PlayerDeadState : PlayerState
{
    public PlayerDeadState (PlayerController controller) : base (controller)
    {
    }

    public override bool VulnerableFromDirection (int direction)
    {
        return false;
    }

    public override bool BlockEnemyActionFromDirection (int direction)
    {
        return true;
    }

    public override void Enter ()
    {
        controller.animatorInterface.Play ("Dead");
        controller.playerSounds.Death ();
        TutorialController.Instance.TriggerHeroTutorials (TutorialTriggerType.playerDeath);
    }
}
