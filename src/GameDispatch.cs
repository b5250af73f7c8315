/*
 * Decouples the code where something happens from the code reacting to it, through C# events. Each
 * event has one public On method that raises it, so only this class fires them while any code may
 * subscribe. Every raise uses a null-conditional Invoke, so raising an event nobody listens to
 * does nothing. Handlers run synchronously inside the On call, in subscription order; an exception
 * from one skips the handlers after it and propagates to the caller.
 */
using UnityEngine;

/// <summary>
/// The game's event hub: screens and quests subscribe to an event, and the code where the thing
/// happens calls the matching On… method, which raises it for every subscriber.
/// </summary>
public class GameDispatch : Singleton<GameDispatch>
{
	/// <summary>
	/// Shared by the hero events and DifficultyChanged, so one handler method can subscribe to any
	/// of them.
	/// </summary>
	public delegate void HeroProgressDelegate(HeroProgress heroProgress);

	public delegate void ActorDelegate(ActorController actorController);

	public delegate void ActorHitDelegate(ActorController actorController, ResolveAttackResponse response);

	public delegate void ActorDamageDelegate(ActorController source, Damage damage);

	public delegate void ExplosionDelegate(Vector3 position, float radius);

	public delegate void BlastDelegate(Vector3 position, int direction, float range);

	public delegate void TutorialDelegate(TutorialDefinition tutorialDefinition);

	public delegate void IntDelegate(int value);

	public event HeroProgressDelegate HeroChanged;

	public event HeroProgressDelegate HeroBuilt;

	public event HeroProgressDelegate ExperienceChanged;

	public event HeroProgressDelegate LevelChanged;

	public event HeroProgressDelegate EvolutionChanged;

	public event HeroProgressDelegate ArmorChanged;

	public event HeroProgressDelegate ModuleChanged;

	public event HeroProgressDelegate AbilityActivated;

	/// <summary>
	/// Carries no hero (null); its type matches the hero events so one refresh method serves both.
	/// </summary>
	public event HeroProgressDelegate DifficultyChanged;

	public event VoidDelegate LeaderboardLoaded;

	public event ActorDelegate ObstacleSpawned;

	public event ActorDelegate PlayerProjectileSpawned;

	public event ActorDelegate ObstacleReachedTarget;

	public event ActorHitDelegate ObstacleWasHit;

	/// <summary>
	/// The first argument is the actor dealing the damage, not the player who takes it.
	/// </summary>
	public event ActorDamageDelegate PlayerWasDamagedByActor;

	public event ExplosionDelegate Explosion;

	public event BlastDelegate Blast;

	public event VoidDelegate PlayerMissed;

	public event IntDelegate PlayerComboChanged;

	public event TutorialDelegate TutorialStepCompleted;

	public void OnHeroChanged(HeroProgress heroProgress)
	{
		// The null-conditional reads the event once before calling it, so a handler that
		// unsubscribes between the check and the call cannot cause a null reference.
		HeroChanged?.Invoke(heroProgress);
	}

	public void OnHeroBuilt(HeroProgress heroProgress)
	{
		HeroBuilt?.Invoke(heroProgress);
	}

	public void OnExperienceChanged(HeroProgress heroProgress)
	{
		ExperienceChanged?.Invoke(heroProgress);
	}

	public void OnLevelChanged(HeroProgress heroProgress)
	{
		LevelChanged?.Invoke(heroProgress);
	}

	public void OnEvolutionChanged(HeroProgress heroProgress)
	{
		EvolutionChanged?.Invoke(heroProgress);
	}

	public void OnArmorChanged(HeroProgress heroProgress)
	{
		ArmorChanged?.Invoke(heroProgress);
	}

	public void OnModuleChanged(HeroProgress heroProgress)
	{
		ModuleChanged?.Invoke(heroProgress);
	}

	public void OnAbilityActivated(HeroProgress heroProgress)
	{
		AbilityActivated?.Invoke(heroProgress);
	}

	public void OnDifficultyChanged()
	{
		// Always passes null, so handlers attached here must not dereference their argument.
		DifficultyChanged?.Invoke(null);
	}

	public void OnLeaderboardLoaded()
	{
		LeaderboardLoaded?.Invoke();
	}

	public void OnObstacleSpawned(ActorController actorController)
	{
		ObstacleSpawned?.Invoke(actorController);
	}

	public void OnPlayerProjectileSpawned(ActorController actorController)
	{
		PlayerProjectileSpawned?.Invoke(actorController);
	}

	public void OnObstacleReachedTarget(ActorController actorController)
	{
		ObstacleReachedTarget?.Invoke(actorController);
	}

	public void OnObstacleWasHit(ActorController actorController, ResolveAttackResponse response)
	{
		ObstacleWasHit?.Invoke(actorController, response);
	}

	public void OnPlayerWasDamagedByActor(ActorController source, Damage damage)
	{
		PlayerWasDamagedByActor?.Invoke(source, damage);
	}

	public void OnExplosion(Vector3 position, float radius)
	{
		Explosion?.Invoke(position, radius);
	}

	public void OnBlast(Vector3 position, int direction, float range)
	{
		Blast?.Invoke(position, direction, range);
	}

	public void OnPlayerMissed()
	{
		PlayerMissed?.Invoke();
	}

	public void OnPlayerComboChanged(int comboCount)
	{
		// The count is forwarded as given; nothing compares it with the last value, so subscribers
		// may see the same count raised twice.
		PlayerComboChanged?.Invoke(comboCount);
	}

	public void OnTutorialStepCompleted(TutorialDefinition tutorialDefinition)
	{
		TutorialStepCompleted?.Invoke(tutorialDefinition);
	}
}
