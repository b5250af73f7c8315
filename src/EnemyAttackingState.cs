/// <summary>
/// The enemy's attack: it winds up for its WindUpDuration, strikes (a melee hit, or its projectile
/// for a ranged enemy) and winds down for its WindDownDuration, then walks again. The strike
/// waits while the hero holds off enemy actions from its side; a hero out of its range by then
/// is not struck, and the enemy walks after him.
/// </summary>
public class EnemyAttackingState : EnemyState
{
	private float elapsed;

	private bool struck;

	public EnemyAttackingState(EnemyController controller) : base(controller)
	{
	}

	public override void Enter()
	{
		elapsed = 0f;
		struck = false;
	}

	public override void FixedUpdate()
	{
		elapsed += DeltaTime;
		if (struck)
		{
			if (elapsed >= controller.enemyValueArray.WindDownDuration)
			{
				controller.State = controller.walkingState;
			}
			return;
		}
		if (elapsed < controller.enemyValueArray.WindUpDuration)
		{
			return;
		}
		PlayerController playerController = GameController.playerController;
		if (playerController.BlockEnemyActionFromDirection(-controller.Direction))
		{
			return;
		}
		if (!controller.RangeReachesTarget(playerController))
		{
			controller.State = controller.walkingState;
			return;
		}
		controller.Strike();
		struck = true;
		elapsed = 0f;
	}
}
