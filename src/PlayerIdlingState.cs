/// <summary>
/// The hero stands ready to attack, and starts walking as soon as his auto movement is free.
/// </summary>
public class PlayerIdlingState : PlayerState
{
    public PlayerIdlingState (PlayerController controller) : base (controller)
    {
    }

    public override bool CanAttemptAttack {
        get {return true;}
    }

    public override void Enter ()
    {
        controller.animatorInterface.Play ("Idle");
    }

    public override void FixedUpdate ()
    {
        if (!controller.AutoMovementBlocked)
            controller.State = controller.walkingState;
    }
}
