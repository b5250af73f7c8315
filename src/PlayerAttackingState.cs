using UnityEngine;

/// <summary>
/// The wind-down of a swing whose target kept the hero's order: for WindDownDuration he can't
/// start another attack and guards the side he faces.
/// </summary>
public class PlayerAttackingState : PlayerState
{
    private float endTime;

    public PlayerAttackingState (PlayerController controller) : base (controller)
    {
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
