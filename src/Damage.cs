/// <summary>
/// One hit: a value type, so a receiver that scales its copy (armor, multipliers) never changes
/// the attacker's. staggerForce knocks the target back; accuracy is how well timed the hero's tap
/// was (0 to 1, 0 for every other hit); dontEngage keeps the hit from drawing its target into an
/// engagement.
/// </summary>
public struct Damage
{
    public float strength;
    public DamageType damageType;
    public float staggerForce;
    public float accuracy;
    public bool dontEngage;

    public Damage (float strength, DamageType damageType, float staggerForce, float accuracy, bool dontEngage)
    {
        this.strength = strength;
        this.damageType = damageType;
        this.staggerForce = staggerForce;
        this.accuracy = accuracy;
        this.dontEngage = dontEngage;
    }

    /// <summary>
    /// A super critical counts as a critical too.
    /// </summary>
    public bool Critical {
        get {return damageType != DamageType.normal;}
    }

    public bool SuperCritical {
        get {return damageType == DamageType.superCritical;}
    }
}
