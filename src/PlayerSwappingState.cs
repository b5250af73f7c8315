using UnityEngine;

/// <summary>
/// The wind-down after a swing that cleared the way: for WindDownDuration the hero guards the
/// side he faces, but he may already start his next attack, to either side.
/// </summary>
public class PlayerSwappingState : PlayerState
{
    private float endTime;

    public PlayerSwappingState (PlayerController controller) : base (controller)
    {
    }

    public override bool CanAttemptAttack {
        get {return true;}
    }

    public override bool VulnerableFromDirection (int direction)
    {
        return direction != controller.Direction;
    }

    public override bool BlockEnemyActionFromDirection (int direction)
    {
        return direction == controller.Direction;
    }

    public override void Enter ()
    {
        endTime = Time.fixedTime + controller.WindDownDuration;
        controller.playerSounds.Attack ();
    }

    public override void FixedUpdate ()
    {
        IdleAfter (endTime);
    }
}
