/// <summary>
/// Active: a shockwave strikes every enemy on both sides at once, bosses included, for the module
/// magnitude times the hero's strength (2 is twice a plain hit), and sweeps away the projectiles
/// flying at him.
/// </summary>
public class ShockwaveAbility : ActiveAbility
{
	protected override void Begin()
	{
		Damage damage = new Damage(playerController.Strength * Magnitude, DamageType.normal, playerController.StaggerForce, 0f, true);
		GameController.gameController.DamageEnemies(damage, damage);
	}
}
