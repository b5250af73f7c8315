/// <summary>
/// A leap of the hero; the battle enters it nowhere yet.
/// </summary>
public class PlayerLeapState : PlayerState
{
    public PlayerLeapState (PlayerController controller) : base (controller)
    {
    }
}
