using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the battle's obstacles, the enemies, projectiles and balls on both sides of the hero, in
/// order along x, and answers what lies where: the nearest obstacle on each side, the next one
/// beyond an actor, and whether one that blocks movement stands in the hero's way (on the side he
/// faces, within his targeting range), which stops his walk. GameController adds it in Awake; it
/// adds the enemy spawner beside itself.
/// </summary>
public class ObstacleMovementController : MonoBehaviour
{
	public delegate void EnemyControllerDelegate(EnemyController enemyController);

	public event EnemyControllerDelegate AddedEnemyController = delegate { };

	public event EnemyControllerDelegate RemovedEnemyController = delegate { };

	public EnemySpawningController enemySpawningController;

	/// <summary>
	/// The nearest obstacle of any kind on each side, as of the last UpdateObstacles.
	/// </summary>
	public ActorController nearestLeftObstacle;

	public ActorController nearestRightObstacle;

	public bool playerAutoMovementBlocked;

	private List<ActorController> obstacles = new List<ActorController>();

	private List<EnemyController> enemyControllers = new List<EnemyController>();

	private List<ProjectileController> projectileControllers = new List<ProjectileController>();

	private List<BallController> ballControllers = new List<BallController>();

	private void Awake()
	{
		enemySpawningController = base.gameObject.AddComponent<EnemySpawningController>();
	}

	private void FixedUpdate()
	{
		UpdateObstacles();
	}

	public List<ActorController> Obstacles
	{
		get
		{
			return obstacles;
		}
	}

	public List<EnemyController> EnemyControllers
	{
		get
		{
			return enemyControllers;
		}
	}

	public List<ProjectileController> ProjectileControllers
	{
		get
		{
			return projectileControllers;
		}
	}

	public List<BallController> BallControllers
	{
		get
		{
			return ballControllers;
		}
	}

	/// <summary>
	/// True while an enemy holds the hero in a duel. No enemy of this game duels (an enemy
	/// definition has no such kind), so nothing is ever engaged.
	/// </summary>
	public bool Engaged
	{
		get
		{
			return false;
		}
	}

	public void AddEnemyController(EnemyController enemyController)
	{
		if (Add(enemyController, enemyControllers))
		{
			AddedEnemyController(enemyController);
		}
	}

	public void RemoveEnemyController(EnemyController enemyController)
	{
		if (Remove(enemyController, enemyControllers))
		{
			RemovedEnemyController(enemyController);
		}
	}

	public void AddProjectileController(ProjectileController projectileController)
	{
		Add(projectileController, projectileControllers);
	}

	public void RemoveProjectileController(ProjectileController projectileController)
	{
		Remove(projectileController, projectileControllers);
	}

	public void AddBallController(BallController ballController)
	{
		Add(ballController, ballControllers);
	}

	public void RemoveBallController(BallController ballController)
	{
		Remove(ballController, ballControllers);
	}

	private bool Add<T>(T obstacle, List<T> list) where T : ActorController
	{
		if (list.Contains(obstacle))
		{
			return false;
		}
		list.Add(obstacle);
		obstacles.Add(obstacle);
		UpdateObstacles();
		return true;
	}

	private bool Remove<T>(T obstacle, List<T> list) where T : ActorController
	{
		if (!list.Remove(obstacle))
		{
			return false;
		}
		obstacles.Remove(obstacle);
		UpdateObstacles();
		return true;
	}

	/// <summary>
	/// Sorts the obstacles by x and finds the nearest on each side and whether the hero's way is
	/// blocked.
	/// </summary>
	public void UpdateObstacles()
	{
		obstacles.Sort((a, b) => a.CachedPosition.x.CompareTo(b.CachedPosition.x));
		PlayerController playerController = GameController.playerController;
		nearestLeftObstacle = NearestObstacleInDirection(-1, false);
		nearestRightObstacle = NearestObstacleInDirection(1, false);
		playerAutoMovementBlocked = false;
		if (playerController == null)
		{
			return;
		}
		foreach (ActorController obstacle in obstacles)
		{
			bool ahead = (obstacle.CachedPosition.x - playerController.CachedPosition.x) * playerController.Direction >= 0f;
			if (ahead && obstacle.BlocksPlayerAutoMove() && playerController.InTargetingRange(obstacle))
			{
				playerAutoMovementBlocked = true;
				break;
			}
		}
	}

	/// <summary>
	/// The nearest active obstacle on the hero's side given (-1 left, 1 right): the one the hero
	/// attacks when he strikes that way.
	/// </summary>
	public ActorController NearestActiveObstacleInDirection(int direction)
	{
		return NearestObstacleInDirection(direction, true);
	}

	private ActorController NearestObstacleInDirection(int direction, bool activeOnly)
	{
		PlayerController playerController = GameController.playerController;
		if (playerController == null)
		{
			return null;
		}
		ActorController nearest = null;
		float nearestDistance = Mathf.Infinity;
		foreach (ActorController obstacle in obstacles)
		{
			float distance = (obstacle.CachedPosition.x - playerController.CachedPosition.x) * direction;
			if (distance < 0f || distance >= nearestDistance || (activeOnly && !obstacle.Active))
			{
				continue;
			}
			nearest = obstacle;
			nearestDistance = distance;
		}
		return nearest;
	}

	/// <summary>
	/// The nearest obstacle lying beyond the actor in the direction given; null when there is none.
	/// </summary>
	public ActorController NextObstacleInDirection(ActorController actorController, int direction)
	{
		ActorController next = null;
		float nextDistance = Mathf.Infinity;
		foreach (ActorController obstacle in obstacles)
		{
			float distance = (obstacle.CachedPosition.x - actorController.CachedPosition.x) * direction;
			if (obstacle == actorController || distance <= 0f || distance >= nextDistance)
			{
				continue;
			}
			next = obstacle;
			nextDistance = distance;
		}
		return next;
	}

	public ActorController NextObstacleInMyDirection(ActorController actorController)
	{
		return NextObstacleInDirection(actorController, actorController.Direction);
	}
}
