/*
 * Turns a pooled object into a projectile when it is retrieved. On first instantiation it adds
 * DistanceDespawn and ProjectileController components, copies the inspector-set sounds, particles,
 * renderers and colors into the controller, and looks up the definition by the customize key. When
 * the object is reused from the pool, only the definition is refreshed. Both paths register the
 * controller with the obstacle movement controller.
 */
using UnityEngine;

public class ProjectilePoolFactory : PoolFactory
{
	private ProjectileController projectileController;

	public ProjectileSounds projectileSounds;

	public ProjectileParticles projectileParticles;

	public TrailRenderer[] trailRenderers;

	public ParticleSystem[] coloredParticleSystems;

	public Color damagePlayerColor = Color.red;

	public Color damageEnemyColor = Color.green;

	public override void OnInstantiatedRetrieve(string customizeKey, string customizeName)
	{
		base.OnInstantiatedRetrieve(customizeKey, customizeName);
		base.gameObject.AddComponent<DistanceDespawn>();
		projectileController = base.gameObject.AddComponent<ProjectileController>();
		projectileController.projectileDefinition = MetaData.Instance.projectileDefinitions[customizeKey];
		projectileController.projectileSounds = projectileSounds;
		projectileController.projectileParticles = projectileParticles;
		projectileController.trailRenderers = trailRenderers;
		projectileController.coloredParticleSystems = coloredParticleSystems;
		projectileController.damagePlayerColor = damagePlayerColor;
		projectileController.damageEnemyColor = damageEnemyColor;
		GameController.obstacleMovementController.AddProjectileController(projectileController);
	}

	public override void OnPooledRetrieve(string customizeKey)
	{
		base.OnPooledRetrieve(customizeKey);
		// This relies on projectileController having been set when this instance was first
		// instantiated.
		projectileController.projectileDefinition = MetaData.Instance.projectileDefinitions[customizeKey];
		GameController.obstacleMovementController.AddProjectileController(projectileController);
	}

	public override string Tag()
	{
		return "Projectile";
	}
}
