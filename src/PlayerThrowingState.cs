/// <summary>
/// The hero throwing; the battle enters it nowhere yet.
/// </summary>
public class PlayerThrowingState : PlayerState
{
    public PlayerThrowingState (PlayerController controller) : base (controller)
    {
    }
}
