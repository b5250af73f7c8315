/// <summary>
/// A state of the hero. By default he can't start an attack, hits reach him from both sides and
/// he keeps no enemy from acting; VulnerableFromDirection and BlockEnemyActionFromDirection take
/// the side the hit or the enemy comes from (-1 left, 1 right).
/// </summary>
public class PlayerState : ControllerState<PlayerController>
{
    public PlayerState (PlayerController controller) : base (controller)
    {
    }

    public virtual bool CanAttemptAttack {
        get {return false;}
    }

    public virtual bool VulnerableFromDirection (int direction)
    {
        return true;
    }

    public virtual bool BlockEnemyActionFromDirection (int direction)
    {
        return false;
    }

    /// <summary>
    /// Ends the state at endTime by going back to idle.
    /// </summary>
    protected void IdleAfter (float endTime)
    {
        if (UnityEngine.Time.fixedTime >= endTime)
            controller.State = controller.idlingState;
    }
}
