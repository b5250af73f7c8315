/// <summary>
/// The hero coming back to life; the battle enters it nowhere yet.
/// </summary>
public class PlayerRevivingState : PlayerState
{
    public PlayerRevivingState (PlayerController controller) : base (controller)
    {
    }
}
