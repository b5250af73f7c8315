/// <summary>
/// Bounds a balance value is clamped to, such as the player's time scale multiplier.
/// </summary>
public class BalanceConstants
{
    public float lowerBound;

    public float upperBound;
}
