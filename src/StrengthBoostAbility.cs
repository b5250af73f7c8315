/// <summary>
/// Passive: raises the hero's strength by the module magnitude as a fraction (0.2 is 20% more).
/// </summary>
public class StrengthBoostAbility : PassiveAbility
{
	protected override void Apply(PlayerValueArray playerValueArray)
	{
		playerValueArray.SetMultiplier(PlayerStat.Strength, 1f + Magnitude, this);
	}
}
