/// <summary>
/// Speed, prefab, and damage and stagger multipliers for a projectile type.
/// </summary>
public class ProjectileDefinition
{
    public string name;

    public float speed;

    public string prefabName;

    public float damageMultiplier = 1f;

    public float staggerMultiplier = 1f;
}
