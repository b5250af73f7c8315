/// <summary>
/// Player stat keys: None is 0, then seventeen stats, then LastElement with the value 18 marking
/// the end.
/// </summary>
public enum PlayerStat
{
	None,
	AllowsMissConsequences,
	AttackRange,
	CritFraction,
	CritStrengthMultiplier,
	DazedDuration,
	MaxArmor,
	MaxHealth,
	Speed,
	Strength,
	StaggerForce,
	TargetingSpeed,
	TargetingLength, 
	ReceiveDamageMultiplier,
	Scale,
	DeflectProjectileChance,
	ReactionTime,
	DeflectedProjectileSpeedMultiplier,
	LastElement
}
