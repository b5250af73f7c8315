using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy on the battle line, set up by Spawn from its EnemyDefinition on a pooled copy of the
/// definition's prefab. It walks toward the hero, winds up, strikes (or fires its projectile) and
/// winds down, over and over. A hit lowers its health and, by as much as the hit's stagger force
/// exceeds its stagger resistance, tosses it back and breaks off its attack; at zero health it
/// dies, counts for the kill and the experience, and leaves the obstacles. Everything it does
/// holds still while a tutorial step blocks actions. Its intro (when it comes into view), its
/// coming into the hero's targeting range and its death raise the tutorials its keyword names.
/// </summary>
public class EnemyController : StateActorController<EnemyState, EnemyController>
{
	public EnemyDefinition enemyDefinition;

	public EnemyValueArray enemyValueArray = new EnemyValueArray();

	public EnemyWalkingState walkingState;

	public EnemyAttackingState attackingState;

	public EnemyDeadState deadState;

	private int direction;

	private HashSet<TutorialTriggerType> triggeredTutorials = new HashSet<TutorialTriggerType>();

	/// <summary>
	/// An enemy left far behind (or tossed far off) despawns, so it doesn't hold a spawn cap.
	/// </summary>
	private void Awake()
	{
		base.gameObject.AddComponent<DistanceDespawn>();
		walkingState = new EnemyWalkingState(this);
		attackingState = new EnemyAttackingState(this);
		deadState = new EnemyDeadState(this);
	}

	/// <summary>
	/// Readies a retrieved copy for a new life: facing the given direction, at full health, joined
	/// to the obstacles (which lets the game set its difficulty multipliers) and walking.
	/// </summary>
	public void Spawn(EnemyDefinition definition, int facing)
	{
		enemyDefinition = definition;
		enemyValueArray.enemyDefinition = definition;
		enemyValueArray.Clear();
		Direction = facing;
		triggeredTutorials.Clear();
		FlashComponent.ResetToBase();
		GameController.obstacleMovementController.AddEnemyController(this);
		ResetHealth();
		base.transform.localScale = Vector3.one * Scale;
		State = walkingState;
		Singleton<GameDispatch>.Instance.OnObstacleSpawned(this);
		TutorialController.Instance.EnemyAdded(this);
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
			base.transform.eulerAngles = new Vector3(0f, direction * 90, 0f);
		}
	}

	public bool Boss
	{
		get
		{
			return enemyDefinition.boss;
		}
	}

	public int Score
	{
		get
		{
			return enemyDefinition.score;
		}
	}

	public float Scale
	{
		get
		{
			return enemyValueArray.Scale;
		}
	}

	public override float MaxHealth
	{
		get
		{
			return enemyValueArray.MaxHealth;
		}
	}

	public override float Strength
	{
		get
		{
			return enemyValueArray.Strength;
		}
	}

	/// <summary>
	/// The segment's speed multiplier for the side it comes from applies, as for projectiles.
	/// </summary>
	public override float MoveSpeed
	{
		get
		{
			SegmentDefinition segment = GameController.gameController.CurrentSegment;
			return enemyValueArray.Speed * (Direction < 0 ? segment.rightSpeedMultiplier : segment.leftSpeedMultiplier);
		}
	}

	public override float TimeScale
	{
		get
		{
			return enemyValueArray.TimeScale;
		}
	}

	public override float AttackRange
	{
		get
		{
			return enemyDefinition.range;
		}
	}

	public override float Depth
	{
		get
		{
			return enemyDefinition.depth * Scale;
		}
	}

	public override float Height
	{
		get
		{
			return enemyDefinition.height * Scale;
		}
	}

	protected override void FixedUpdate()
	{
		// Once the battle is over the enemies still standing leave the field, which lets it end.
		if (GameController.gameController.GameOver && Alive)
		{
			Despawn();
			return;
		}
		if (TutorialController.blockActions)
		{
			return;
		}
		base.FixedUpdate();
		if (Alive)
		{
			CheckTutorials();
		}
	}

	/// <summary>
	/// A ranged enemy fires its projectile at the hero; any other hits him where he stands.
	/// </summary>
	public void Strike()
	{
		if (enemyDefinition.ProjectileDefinition != null)
		{
			ProjectileController.SpawnProjectile(enemyDefinition.ProjectileDefinition, this, true);
			return;
		}
		DealDamage(AttackDamage, GameController.playerController);
		Singleton<GameDispatch>.Instance.OnObstacleReachedTarget(this);
	}

	public override ResolveAttackResponse ResolveAttack()
	{
		ResolveAttackResponse response = base.ResolveAttack();
		Singleton<GameDispatch>.Instance.OnObstacleWasHit(this, response);
		return response;
	}

	public override void ReceiveDamage(Damage damage, ActorController source)
	{
		if (!Alive)
		{
			return;
		}
		HealthChange(-damage.strength);
		FlashComponent.StartFlash();
		if (!GameController.obstacleMovementController.Engaged)
		{
			CombatUtility.DisplayDamageText(this, damage);
		}
		float tossDistance = damage.staggerForce - enemyDefinition.staggerResistance;
		if (tossDistance > 0f)
		{
			float away = Mathf.Sign(CachedPosition.x - source.CachedPosition.x);
			CachedPosition += Vector3.right * away * tossDistance;
			GameController.gameController.IncreaseTossDistance(tossDistance);
			if (Alive)
			{
				State = walkingState;
			}
		}
		if (!Alive)
		{
			Die();
		}
	}

	private void Die()
	{
		State = deadState;
		GameController.gameController.IncrementEnemyKilled(this);
		GameController.gameController.IncreaseExperience(enemyDefinition.experience);
		GameController.obstacleMovementController.RemoveEnemyController(this);
		TutorialController.Instance.EnemyRemoved(this);
		TriggerTutorial(TutorialTriggerType.enemyDeath);
	}

	/// <summary>
	/// Leaves play without dying: no kill, no experience.
	/// </summary>
	public override void Despawn()
	{
		GameController.obstacleMovementController.RemoveEnemyController(this);
		TutorialController.Instance.EnemyRemoved(this);
		MonoBehaviorSingleton<GameObjectPool>.Instance.Store(base.gameObject);
	}

	/// <summary>
	/// The intro waits until the enemy is wholly in view, the in-range tutorial until the hero could
	/// reach it. Once neither can start any more, it stops limiting the hero's range.
	/// </summary>
	private void CheckTutorials()
	{
		if (enemyDefinition.tutorialKeyword == null)
		{
			return;
		}
		PlayerController playerController = GameController.playerController;
		bool triggered = false;
		if (Mathf.Abs(CachedPosition.x - playerController.CachedPosition.x) + Depth / 2f < CameraConstants.HalfWidth)
		{
			triggered |= TriggerTutorial(TutorialTriggerType.enemyIntro);
		}
		if (playerController.InTargetingRange(this))
		{
			triggered |= TriggerTutorial(TutorialTriggerType.enemyInRange);
		}
		if (triggered && !CanTriggerTutorial(TutorialTriggerType.enemyIntro) && !CanTriggerTutorial(TutorialTriggerType.enemyInRange))
		{
			TutorialController.Instance.EnemyRemoved(this);
		}
	}

	/// <summary>
	/// True while this enemy has not raised the trigger yet and a tutorial would start on it.
	/// </summary>
	public bool CanTriggerTutorial(TutorialTriggerType trigger)
	{
		return !triggeredTutorials.Contains(trigger) && MatchTutorial(trigger, false);
	}

	private bool TriggerTutorial(TutorialTriggerType trigger)
	{
		if (!CanTriggerTutorial(trigger))
		{
			return false;
		}
		triggeredTutorials.Add(trigger);
		return MatchTutorial(trigger, true);
	}

	/// <summary>
	/// Tutorial triggers match as a whole, so each combination this enemy can stand for is tried:
	/// its keyword, any side (0) or the side of the hero it is on, any level or this one, and
	/// whether the hero's health bar shows yet (TutorialController reveals it after its chain).
	/// </summary>
	private bool MatchTutorial(TutorialTriggerType trigger, bool start)
	{
		string keyword = enemyDefinition.tutorialKeyword;
		if (keyword == null)
		{
			return false;
		}
		bool healthVisible = !TutorialController.ShouldHidePlayerHealth;
		int[] sides = new int[] { 0, -Direction };
		string[] levels = new string[] { null, Session.LevelDefinition.id };
		foreach (int side in sides)
		{
			foreach (string level in levels)
			{
				if (TutorialController.Instance.TriggeredTutorialDefinition(trigger, keyword, side, level, healthVisible) == null)
				{
					continue;
				}
				if (start)
				{
					TutorialController.Instance.TriggerTutorial(trigger, keyword, side, level, healthVisible, this);
				}
				return true;
			}
		}
		return false;
	}
}
