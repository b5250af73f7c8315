/// <summary>
/// Growth of enemies in an endless level: each multiplier compounds once per segment reached.
/// </summary>
public class EndlessDifficultyDefinition
{
    public float maxHealthMultiplier = 1f;
    public float moveSpeedMultiplier = 1f;
    public float strengthMultiplier = 1f;
    public float windDownMultiplier = 1f;
    public float windUpMultiplier = 1f;
}
