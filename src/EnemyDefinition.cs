/// <summary>
/// An enemy's fighting values, looked up by name from segment spawn sequences. Stats are the
/// bases the enemy's value array starts from, before difficulty and endless multipliers.
/// </summary>
public class EnemyDefinition
{
    public string name;

    public string displayName;

    public string prefabName;

    public float maxHealth;

    public float strength;

    public float speed;

    public float scale = 1f;

    public float depth;

    public float height;

    public float windUpDuration;

    public float windDownDuration;

    /// <summary>
    /// Distance from its front edge at which the enemy starts its attack.
    /// </summary>
    public float range;

    /// <summary>
    /// Stagger force a hit must exceed before the enemy is knocked back.
    /// </summary>
    public float staggerResistance;

    /// <summary>
    /// Set for a ranged enemy: it fires this projectile instead of striking in melee.
    /// </summary>
    public string projectileName;

    public bool boss;

    public int score;

    public int experience;

    /// <summary>
    /// The keyword tutorial definitions name to trigger on this enemy; null triggers none.
    /// </summary>
    public string tutorialKeyword;

    private ProjectileDefinition _projectileDefinition;

    public ProjectileDefinition ProjectileDefinition
    {
        get
        {
            return MetaData.Instance.projectileDefinitions.CachedValueForKey(ref _projectileDefinition, projectileName);
        }
    }
}
