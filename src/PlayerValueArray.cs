/// <summary>
/// The hero's stats over PlayerStat. A stat starts from the hero definition's base stat; the
/// level tables add to health and strength and the evolution adder to reaction time, and the
/// evolution tables multiply health, strength, speed and armor (armor, combo, abilities and
/// collectibles included). The hero is heroProgress, or the user's current hero when that is
/// unset, as on the hero in battle. ScaleChange fires when a change of sources moves Scale.
/// </summary>
public class PlayerValueArray : ValueArray<PlayerStat>
{
    public HeroProgress heroProgress;

    public event VoidDelegate ScaleChange = delegate { };

    private HeroProgress HeroProgress {
        get {return heroProgress != null ? heroProgress : User.Instance.CurrentHeroProgress;}
    }

    protected override float BaseValue (int index)
    {
        HeroProgress progress = HeroProgress;
        float value = progress.HeroDefinition.BaseStat ((PlayerStat)index);

        switch ((PlayerStat)index) {
        case PlayerStat.MaxHealth:
            return value + progress.HealthAdder;
        case PlayerStat.Strength:
            return value + progress.StrengthAdder;
        case PlayerStat.ReactionTime:
            return value + progress.ReactionTimeAdder;
        default:
            return value;
        }
    }

    protected override float BaseMultiplier (int index)
    {
        switch ((PlayerStat)index) {
        case PlayerStat.MaxHealth:
            return HeroProgress.HealthMultiplier;
        case PlayerStat.Strength:
            return HeroProgress.StrengthMultiplier;
        case PlayerStat.Speed:
            return HeroProgress.SpeedMultiplier;
        case PlayerStat.MaxArmor:
            return HeroProgress.ArmorMultiplier;
        default:
            return 1;
        }
    }

    protected override void ValueChanged (int index)
    {
        if (index == (int)PlayerStat.Scale)
            ScaleChange ();
    }

    /// <summary>
    /// Any value above zero allows them.
    /// </summary>
    public bool AllowsMissConsequences { get {return this [PlayerStat.AllowsMissConsequences] > 0;} }

    public float AttackRange { get {return this [PlayerStat.AttackRange];} }

    public float CritFraction { get {return this [PlayerStat.CritFraction];} }

    public float CritStrengthMultiplier { get {return this [PlayerStat.CritStrengthMultiplier];} }

    public float DazedDuration { get {return this [PlayerStat.DazedDuration];} }

    public float MaxArmor { get {return this [PlayerStat.MaxArmor];} }

    public float MaxHealth { get {return this [PlayerStat.MaxHealth];} }

    public float Speed { get {return this [PlayerStat.Speed];} }

    public float Strength { get {return this [PlayerStat.Strength];} }

    public float StaggerForce { get {return this [PlayerStat.StaggerForce];} }

    public float TargetingSpeed { get {return this [PlayerStat.TargetingSpeed];} }

    public float TargetingLength { get {return this [PlayerStat.TargetingLength];} }

    public float ReceiveDamageMultiplier { get {return this [PlayerStat.ReceiveDamageMultiplier];} }

    public float Scale { get {return this [PlayerStat.Scale];} }

    public float DeflectProjectileChance { get {return this [PlayerStat.DeflectProjectileChance];} }

    public float ReactionTime { get {return this [PlayerStat.ReactionTime];} }

    public float DeflectedProjectileSpeedMultiplier { get {return this [PlayerStat.DeflectedProjectileSpeedMultiplier];} }
}
