/// <summary>
/// The hero's two attacks, one per side. There are only these two instances, so they compare
/// by reference.
/// </summary>
public class Attack
{
    public static readonly Attack left = new Attack (-1);
    public static readonly Attack right = new Attack (1);

    public readonly int direction;

    private Attack (int direction)
    {
        this.direction = direction;
    }
}
