using UnityEngine;

/// <summary>
/// The enemy walks toward the hero at its speed, queueing behind the enemy ahead of it and never
/// walking into the hero, until the hero is within its range; then it attacks.
/// </summary>
public class EnemyWalkingState : EnemyState
{
	public EnemyWalkingState(EnemyController controller) : base(controller)
	{
	}

	public override void FixedUpdate()
	{
		PlayerController playerController = GameController.playerController;
		if (controller.RangeReachesTarget(playerController))
		{
			controller.State = controller.attackingState;
			return;
		}
		controller.CachedPosition += Vector3.right * controller.Direction * controller.MoveSpeed * DeltaTime;
		ActorController ahead = GameController.obstacleMovementController.NextObstacleInDirection(controller, controller.Direction);
		if (ahead is EnemyController && ahead.Direction == controller.Direction && ahead.Alive)
		{
			controller.ClampToTargetIfOverlapping(ahead);
		}
		controller.ClampToTargetIfOverlapping(playerController);
	}
}
