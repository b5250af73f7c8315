using UnityEngine;

/// <summary>
/// In a running level the hero walks forward (to the right, where the distance goal lies) at his
/// speed while his auto movement is free, ready to attack; he stops (idles) when it is blocked.
/// </summary>
public class PlayerWalkingState : PlayerState
{
    public PlayerWalkingState (PlayerController controller) : base (controller)
    {
    }

    public override bool CanAttemptAttack {
        get {return true;}
    }

    public override void Enter ()
    {
        controller.Direction = 1;
        controller.animatorInterface.Play ("Walk");
    }

    public override void FixedUpdate ()
    {
        if (controller.AutoMovementBlocked) {
            controller.State = controller.idlingState;
            return;
        }

        controller.CachedPosition += Vector3.right * controller.MoveSpeed * controller.TimeScale * Time.deltaTime;
        controller.ClampBackToDistanceGoal ();
    }
}
