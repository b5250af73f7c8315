using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one-shot particle effects: the effect's prefab is taken from GameObjectPool at a
/// position, its particle systems are played, and it goes back to the pool after its lifetime.
/// </summary>
public static class ParticleController
{
	private const float particleLifetime = 2f;

	/// <summary>
	/// A null name plays nothing and gives null. With ignoreTimeScale the lifetime runs in unscaled
	/// time, so slow motion does not hold the effect longer.
	/// </summary>
	public static GameObject PlayParticle(string particleName, Vector3 position, bool ignoreTimeScale = false)
	{
		if (particleName == null)
		{
			return null;
		}
		GameObjectPool gameObjectPool = MonoBehaviorSingleton<GameObjectPool>.Instance;
		GameObject particle = gameObjectPool.Retrieve(particleName, position);
		foreach (ParticleSystem particleSystem in particle.GetComponentsInChildren<ParticleSystem>())
		{
			particleSystem.Play();
		}
		gameObjectPool.StartCoroutine(StoreAfterLifetime(particle, ignoreTimeScale));
		return particle;
	}

	/// <summary>
	/// Plays the effect once ExecuteQueue reaches it, so it is not hidden behind a dialog.
	/// </summary>
	public static void PlayParticleInExecuteQueue(string particleName, Vector3 position)
	{
		MonoBehaviorSingleton<ExecuteQueue>.Instance.Enqueue(new ParticleExecutable(particleName, position));
	}

	/// <summary>
	/// Plays one prefab of the list, picked at random; a null or empty list plays nothing.
	/// </summary>
	public static GameObject PlayRandomParticle(List<GameObject> particlePrefabs, Vector3 position)
	{
		GameObject particlePrefab = particlePrefabs.RandomElement();
		if (particlePrefab == null)
		{
			return null;
		}
		return PlayParticle(particlePrefab.name, position);
	}

	private static IEnumerator StoreAfterLifetime(GameObject particle, bool ignoreTimeScale)
	{
		if (ignoreTimeScale)
		{
			float endTime = Time.unscaledTime + particleLifetime;
			while (Time.unscaledTime < endTime)
			{
				yield return null;
			}
		}
		else
		{
			yield return new WaitForSeconds(particleLifetime);
		}
		MonoBehaviorSingleton<GameObjectPool>.Instance.Store(particle);
	}
}
