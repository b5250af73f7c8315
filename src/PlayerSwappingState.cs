/// <summary>
/// The wind-down after a swing that cleared the way: as PlayerAttackingState, but the hero may
/// already start his next attack, to either side.
/// </summary>
public class PlayerSwappingState : PlayerAttackingState
{
    public PlayerSwappingState (PlayerController controller) : base (controller)
    {
    }

    public override bool CanAttemptAttack {
        get {return true;}
    }
}
