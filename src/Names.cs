/// <summary>
/// Holds three shared string constants: Particles, Enemies and PooledObjects.
/// </summary>
public class Names
{
    public const string Particles = "Particles";
    public const string Enemies = "Enemies";

    public const string PooledObjects = "PooledObjects";
}
