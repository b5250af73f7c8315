/// <summary>
/// Active: for the ability's duration every enemy, and with it the projectiles it fires, runs at
/// the module magnitude of its normal speed (0.5 is half speed). Enemies that arrive while it is
/// active are slowed too.
/// </summary>
public class TimeSlowAbility : ActiveAbility
{
	protected override void Begin()
	{
		foreach (EnemyController enemyController in GameController.obstacleMovementController.EnemyControllers)
		{
			Slow(enemyController);
		}
		GameController.obstacleMovementController.AddedEnemyController += Slow;
	}

	protected override void End()
	{
		if (GameController.obstacleMovementController == null)
		{
			return;
		}
		GameController.obstacleMovementController.AddedEnemyController -= Slow;
		foreach (EnemyController enemyController in GameController.obstacleMovementController.EnemyControllers)
		{
			enemyController.enemyValueArray.UnsetSource(this);
		}
	}

	private void Slow(EnemyController enemyController)
	{
		enemyController.enemyValueArray.SetMultiplier(EnemyStat.TimeScale, Magnitude, this);
	}
}
