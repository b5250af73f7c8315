/// <summary>
/// Passive: adds the module magnitude to the hero's chance of a critical hit (0.1 is ten
/// percentage points more).
/// </summary>
public class CriticalChanceAbility : PassiveAbility
{
	protected override void Apply(PlayerValueArray playerValueArray)
	{
		playerValueArray.SetAdder(PlayerStat.CritFraction, Magnitude, this);
	}
}
