/*
 * Drives a pooled projectile from spawn to removal. SpawnProjectile takes an object from the pool
 * and copies the source's direction and damage into it. It then tints the effects and announces
 * the spawn, and TimeScale follows the source from then on. On each physics step the projectile
 * keeps its height within a cone around a target, moves along x, and checks for hits against the
 * player or against oncoming obstacles. ReceiveDamage turns it around toward enemies, carrying the
 * deflector's scaled damage, and DealDamage forwards damage through whichever actor is currently
 * the source. Remove unregisters the projectile, hides it, and returns it to the pool after a
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProjectileController : ActorController
{
	public ProjectileDefinition projectileDefinition;

	public ProjectileSounds projectileSounds;

	public ProjectileParticles projectileParticles;

	public TrailRenderer[] trailRenderers;

	public ParticleSystem[] coloredParticleSystems;

	public Color damagePlayerColor = Color.red;

	public Color damageEnemyColor = Color.green;

	private float despawnDelay = 3f;

	/// <summary>
	/// Height may differ from the target's middle by at most a third of the horizontal gap: at 6
	/// units away, about 2 units above or below.
	/// </summary>
	private float projectileSlope = 0.33333f;

	public float hitExplosionRadius = 5f;

	public float deflectExplosionRadius = 5f;

	private HashSet<ActorController> actorsToHit = new HashSet<ActorController>();

	/// <summary>
	/// Holds the uniqueIds of obstacles already hit while heading toward enemies, so each is hit at
	/// most once until Reset clears the set.
	/// </summary>
	private HashSet<int> previousTargets = new HashSet<int>();

	private int direction;

	private Damage attackDamage;

	private float targetDepth;

	private ActorController source;

	public bool targetingPlayer;

	public override int Direction
	{
		get
		{
			return direction;
		}
		set
		{
			direction = value;
			// Yaw is 90 times Direction, so +1 faces 90 degrees and -1 faces -90 degrees.
			base.transform.localEulerAngles = new Vector3(0f, 90 * Direction, 0f);
		}
	}

	public override bool Active
	{
		get
		{
			// True only while the projectile is heading for the player.
			return targetingPlayer;
		}
	}

	public override bool Alive
	{
		get
		{
			return true;
		}
	}

	public override Damage AttackDamage
	{
		get
		{
			return attackDamage;
		}
	}

	public override bool CanBlockMovement
	{
		get
		{
			return false;
		}
	}

	public override float MoveSpeed
	{
		get
		{
			float speedMultiplier;
			// A negative direction uses the segment's rightSpeedMultiplier; any other direction
			// uses leftSpeedMultiplier.
			if (Direction < 0)
			{
				speedMultiplier = GameController.gameController.CurrentSegment.rightSpeedMultiplier;
			}
			else
			{
				speedMultiplier = GameController.gameController.CurrentSegment.leftSpeedMultiplier;
			}
			if (targetingPlayer)
			{
				// Speed drops as the player's reaction time grows. With a default reaction time of
				// 1 and a player reaction time of 1, the speed is halved before the segment
				// multiplier and time scale are applied.
				return projectileDefinition.speed * speedMultiplier * TimeScale * User.Instance.CurrentHeroDefinition.defaultReactionTime / (User.Instance.CurrentHeroDefinition.defaultReactionTime + GameController.playerController.ReactionTime);
			}
			// Deflected projectiles skip the segment multiplier and use the player's
			// deflected-speed multiplier instead.
			return projectileDefinition.speed * TimeScale * GameController.playerController.DeflectedProjectileSpeedMultiplier;
		}
	}

	public override float TimeScale
	{
		get
		{
			if (source != null)
			{
				// The source changes to the deflecting actor in ReceiveDamage, so after a
				// deflection the projectile runs on that actor's time scale.
				return source.TimeScale;
			}
			return base.TimeScale;
		}
	}

	public override bool OutsideMinimumAllowPassingRange
	{
		get
		{
			return true;
		}
	}

	public static ProjectileController SpawnProjectile(ProjectileDefinition projectileDefinition, ActorController source, bool targetingPlayer, int direction = 0)
	{
		// A direction of 0 means the projectile inherits the source's facing.
		if (direction == 0)
		{
			direction = source.Direction;
		}
		// The spawn point is half the source's depth ahead, so a source at x 10 with depth 2
		// facing +1 spawns at x 11. The y comes from the emit point when one exists and from half
		// the source's height otherwise.
		Vector3 position = ((!(source.projectileEmitPosition != null)) ? (source.CachedPosition + new Vector3(direction * source.Depth / 2f, source.Height / 2f, 0f)) : new Vector3(source.CachedPosition.x + direction * source.Depth / 2f, source.projectileEmitPosition.transform.position.y, source.CachedPosition.z));
		GameObject gameObject = MonoBehaviorSingleton<GameObjectPool>.Instance.Retrieve(projectileDefinition.prefabName, position, projectileDefinition.name);
		ProjectileController projectile = gameObject.GetComponent<ProjectileController>();
		projectile.source = source;
		projectile.targetingPlayer = targetingPlayer;
		projectile.Direction = direction;
		projectile.attackDamage = source.AttackDamage;
		projectile.projectileSounds.Emit();
		// UpdateEffects picks its color from targetingPlayer, so it must run after that field is
		// assigned.
		projectile.UpdateEffects();
		if (source is EnemyController)
		{
			projectile.gameObject.transform.localScale = Vector3.one * ((EnemyController)source).Scale;
		}
		if (projectile.targetingPlayer)
		{
			Singleton<GameDispatch>.Instance.OnObstacleSpawned(projectile);
		}
		else
		{
			Singleton<GameDispatch>.Instance.OnPlayerProjectileSpawned(projectile);
		}
		return projectile;
	}

	protected override void Start()
	{
		base.Start();
		Reset();
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		// The homing target is the player when the projectile targets the player. Otherwise it is
		// the next obstacle ahead, skipping balls that move the way they face and are not
		// attacking enemies.
		ActorController homingTarget = GameController.playerController;
		if (!targetingPlayer)
		{
			homingTarget = GameController.obstacleMovementController.NextObstacleInMyDirection(this);
			while (homingTarget is BallController && ((BallController)homingTarget).actualDirection == homingTarget.Direction && !((BallController)homingTarget).attackingEnemies)
			{
				homingTarget = GameController.obstacleMovementController.NextObstacleInDirection(homingTarget, Direction);
			}
		}
		// A dead target disables the height clamp for this step.
		if (homingTarget != null && !homingTarget.Alive)
		{
			homingTarget = null;
		}
		if (homingTarget != null)
		{
			float maxHeightOffset = Mathf.Abs(CachedPosition.x - homingTarget.CachedPosition.x) * projectileSlope;
			base.transform.position = new Vector3(CachedPosition.x, Mathf.Clamp(CachedPosition.y, homingTarget.MidPosition.y - maxHeightOffset, homingTarget.MidPosition.y + maxHeightOffset), CachedPosition.z);
		}
		// A deactivated object skips movement, hit checks and removal.
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		if (!TutorialController.blockActions)
		{
			// X advances by Direction × MoveSpeed × deltaTime, and stays frozen while the tutorial
			// blocks actions.
			CachedPosition += Vector3.right * Direction * MoveSpeed * Time.deltaTime;
		}
		if (targetingPlayer)
		{
			TargetPlayerFixedUpdate();
		}
		else
		{
			TargetEnemyFixedUpdate();
		}
		RemoveIfNecessary();
	}

	private void RemoveIfNecessary()
	{
		// The projectile is removed once it is more than half the camera width from the player
		// horizontally, or whenever the obstacle controller is engaged.
		if (Mathf.Abs(CachedPosition.x - GameController.playerController.CachedPosition.x) > CameraConstants.HalfWidth)
		{
			Remove();
		}
		else if (GameController.obstacleMovementController.Engaged)
		{
			Remove();
		}
	}

	private void TargetPlayerFixedUpdate()
	{
		PlayerController playerController = GameController.playerController;
		// While the player is alive and guarded on the side the projectile approaches from, the
		// projectile is only clamped to the player and never resolves a hit.
		if (!playerController.VulnerableFromDirection(-Direction) && playerController.Alive)
		{
			ClampToTargetIfOverlapping(playerController);
			return;
		}
		float playerEdge = playerController.EdgeInDirection(-Direction);
		float offsetFromEdge = CachedPosition.x - playerEdge;
		// A matching sign means the projectile has reached or passed the player's edge in its
		// direction of travel; exactly on the edge also counts.
		if (Mathf.Sign(offsetFromEdge) == Mathf.Sign(Direction) || offsetFromEdge == 0f)
		{
			// A roll above DeflectProjectileChance hits the player, so a chance of 0.25 hits about
			// 75% of the time. Any other roll lets the player send the projectile back.
			if (Random.value > playerController.DeflectProjectileChance)
			{
				DealDamage(AttackDamage, playerController);
			}
			else
			{
				ReceiveDamage(playerController.AttackDamage, playerController);
			}
		}
	}

	/// <summary>
	/// The projectile only hits obstacles it has not hit before and that move the opposite way.
	/// Each must be one it has reached or passed, and lie on the side of the player it is
	/// travelling toward. Enemy-bound projectiles and balls whose last hit came from this
	/// projectile are skipped.
	/// </summary>
	private void TargetEnemyFixedUpdate()
	{
		actorsToHit.Clear();
		foreach (ActorController obstacle in GameController.obstacleMovementController.Obstacles)
		{
			if (obstacle == this)
			{
				continue;
			}
			if (previousTargets.Contains(obstacle.uniqueId))
			{
				continue;
			}
			if (obstacle.Direction == Direction)
			{
				continue;
			}
			if (Mathf.Sign(CachedPosition.x - obstacle.CachedPosition.x) != Mathf.Sign(Direction))
			{
				continue;
			}
			if (obstacle is ProjectileController && !((ProjectileController)obstacle).targetingPlayer)
			{
				continue;
			}
			if (Mathf.Sign(obstacle.CachedPosition.x - GameController.playerController.CachedPosition.x) != Mathf.Sign(Direction))
			{
				continue;
			}
			if (obstacle is BallController && ((BallController)obstacle).lastHitTargetId == uniqueId)
			{
				continue;
			}
			actorsToHit.Add(obstacle);
		}
		if (actorsToHit == null)
		{
			return;
		}
		// Candidates are gathered first and damaged afterwards, so the scan of the obstacle list
		// finishes before any DealDamage call runs.
		foreach (ActorController actorToHit in actorsToHit)
		{
			DealDamage(AttackDamage, actorToHit);
			previousTargets.Add(actorToHit.uniqueId);
		}
	}

	public override Dictionary<ResetPriority, VoidReset> PrioritizedResetFunctions()
	{
		Dictionary<ResetPriority, VoidReset> resetFunctions = base.PrioritizedResetFunctions();
		// Dictionary.Add throws if the base method already registered this priority.
		resetFunctions.Add(ResetPriority.ProjectileController, Reset);
		return resetFunctions;
	}

	public virtual void Reset()
	{
		// This stops only coroutines owned by this component. RemoveAfterDelay runs on the pool,
		// so it is not cancelled here.
		StopAllCoroutines();
		previousTargets.Clear();
	}

	private void UpdateEffects()
	{
		Color color = Color.white;
		// Red marks projectiles heading for the player and green marks deflected ones. The
		// particle systems are restarted so the new start color is used.
		color = ((!targetingPlayer) ? damageEnemyColor : damagePlayerColor);
		foreach (TrailRenderer trailRenderer in trailRenderers)
		{
			trailRenderer.material.SetColor("_TintColor", color);
		}
		foreach (ParticleSystem particleSystem in coloredParticleSystems)
		{
			particleSystem.startColor = color;
			particleSystem.Stop();
			particleSystem.Play();
		}
	}

	public override void Annihilate(ActorController source)
	{
		Remove();
	}

	public override void ReceiveDamage(Damage damage, ActorController damageSource)
	{
		// The deflector becomes the source, so later DealDamage and TimeScale calls go through it.
		// The direction then points away from the deflector.
		source = damageSource;
		targetingPlayer = false;
		Direction = (int)Mathf.Sign(CachedPosition.x - damageSource.CachedPosition.x);
		// The deflector's damage is scaled by the definition's multipliers: strength 10 with a
		// damageMultiplier of 1.5 becomes 15.
		damage.strength *= projectileDefinition.damageMultiplier;
		damage.staggerForce *= projectileDefinition.staggerMultiplier;
		attackDamage = damage;
		attackDamage.dontEngage = true;
		projectileSounds.Deflect();
		projectileParticles.Deflect(MidPosition);
		// Obstacles are refreshed after the direction flips, so lookups use the new direction.
		GameController.obstacleMovementController.UpdateObstacles();
		UpdateEffects();
		Singleton<GameDispatch>.Instance.OnExplosion(CachedPosition, deflectExplosionRadius);
	}

	public override void DealDamage(Damage damage, ActorController target)
	{
		// Damage is applied through the current source actor, not by the projectile itself.
		source.DealDamage(damage, target);
		projectileSounds.Attack();
		Singleton<GameDispatch>.Instance.OnObstacleReachedTarget(this);
		// Hitting another projectile or the player consumes this projectile. Other targets let it
		// keep flying, and previousTargets prevents repeat hits on them.
		if (target is ProjectileController || target == GameController.playerController)
		{
			Remove();
		}
		Singleton<GameDispatch>.Instance.OnExplosion(CachedPosition, hitExplosionRadius);
	}

	private IEnumerator RemoveAfterDelay()
	{
		// The object is hidden at once and returned to the pool three seconds later.
		base.gameObject.SetActive(false);
		yield return new WaitForSeconds(despawnDelay);
		MonoBehaviorSingleton<GameObjectPool>.Instance.Store(base.gameObject);
	}

	public void Remove()
	{
		// Unregistering happens on every call. Only the first call while the object is active
		// schedules the return, because later calls find it inactive.
		GameController.obstacleMovementController.RemoveProjectileController(this);
		if (base.gameObject.activeSelf)
		{
			// The coroutine runs on the pool so it keeps going after this object is deactivated,
			// which would otherwise stop it.
			MonoBehaviorSingleton<GameObjectPool>.Instance.StartCoroutine(RemoveAfterDelay());
		}
	}

	public override ResolveAttackResponse ResolveAttack()
	{
		ResolveAttackResponse result = base.ResolveAttack();
		Singleton<GameDispatch>.Instance.OnObstacleWasHit(this, result);
		return result;
	}

	public override bool BlocksPlayerAutoMove()
	{
		// The projectile holds up the player's automatic movement while it faces opposite to the
		// player.
		return Direction != GameController.playerController.Direction;
	}

	public override void Despawn()
	{
		Remove();
	}
}
