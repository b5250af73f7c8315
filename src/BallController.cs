using UnityEngine;

/// <summary>
/// A ball rolled at the hero from the side it faces away from. Direction stays the way it faces
/// (toward the hero); actualDirection is the way it rolls. Hit by the hero it is tossed back
/// (attackingEnemies) at its toss speed, striking each enemy it passes once, and the distance it
/// flies counts as toss; one that reaches the hero strikes him. It leaves play once it is farther
/// from the hero than enemies spawn.
/// </summary>
public class BallController : ActorController
{
	public BallDefinition ballDefinition;

	public int actualDirection;

	public bool attackingEnemies;

	/// <summary>
	/// The uniqueId of the last actor the ball struck or was struck by.
	/// </summary>
	public int lastHitTargetId;

	private int direction;

	/// <summary>
	/// Readies a retrieved copy: facing and rolling the given way, joined to the obstacles.
	/// </summary>
	public void Spawn(BallDefinition definition, int facing)
	{
		ballDefinition = definition;
		Direction = facing;
		actualDirection = facing;
		attackingEnemies = false;
		lastHitTargetId = 0;
		GameController.obstacleMovementController.AddBallController(this);
		Singleton<GameDispatch>.Instance.OnObstacleSpawned(this);
	}

	public override int Direction
	{
		get
		{
			return direction;
		}
		set
		{
			direction = value;
		}
	}

	/// <summary>
	/// A ball on its way back to the enemies is no longer the hero's to hit.
	/// </summary>
	public override bool Active
	{
		get
		{
			return !attackingEnemies;
		}
	}

	public override bool Alive
	{
		get
		{
			return true;
		}
	}

	public override float Strength
	{
		get
		{
			return ballDefinition.strength;
		}
	}

	public override float MoveSpeed
	{
		get
		{
			return attackingEnemies ? ballDefinition.tossSpeed : ballDefinition.speed;
		}
	}

	public override float Depth
	{
		get
		{
			return ballDefinition.depth;
		}
	}

	public override float Height
	{
		get
		{
			return ballDefinition.height;
		}
	}

	public override bool CanBlockMovement
	{
		get
		{
			return !attackingEnemies;
		}
	}

	protected override void FixedUpdate()
	{
		if (TutorialController.blockActions)
		{
			return;
		}
		float step = MoveSpeed * Time.deltaTime;
		CachedPosition += Vector3.right * actualDirection * step;
		PlayerController playerController = GameController.playerController;
		if (attackingEnemies)
		{
			GameController.gameController.IncreaseTossDistance(step);
			foreach (EnemyController enemyController in GameController.obstacleMovementController.EnemyControllers.ToArray())
			{
				if (enemyController.uniqueId != lastHitTargetId && DistanceReachesTarget(enemyController, 0f) && Mathf.Sign(enemyController.CachedPosition.x - playerController.CachedPosition.x) == actualDirection)
				{
					lastHitTargetId = enemyController.uniqueId;
					DealDamage(AttackDamage, enemyController);
				}
			}
		}
		else if (DistanceReachesTarget(playerController, 0f) && playerController.VulnerableFromDirection(-Direction))
		{
			lastHitTargetId = playerController.uniqueId;
			DealDamage(AttackDamage, playerController);
			Despawn();
			return;
		}
		if (Mathf.Abs(CachedPosition.x - playerController.CachedPosition.x) > EnemyConstants.Instance.spawnDistance)
		{
			Despawn();
		}
	}

	/// <summary>
	/// A hit sends it rolling away from the hitter, toward the enemies.
	/// </summary>
	public override void ReceiveDamage(Damage damage, ActorController source)
	{
		attackingEnemies = true;
		actualDirection = (int)Mathf.Sign(CachedPosition.x - source.CachedPosition.x);
		lastHitTargetId = source.uniqueId;
		GameController.obstacleMovementController.UpdateObstacles();
	}

	public override void Despawn()
	{
		GameController.obstacleMovementController.RemoveBallController(this);
		MonoBehaviorSingleton<GameObjectPool>.Instance.Store(base.gameObject);
	}
}
