/*
 * Each physics step times the same tag lookup three ways: the scene-wide search by tag, the pool's
 * FindByTag through the singleton on every call, and the same call through a pool reference taken
 * at the start of the step. All three totals keep growing for the component's lifetime. Every two
 * seconds of game time, LateUpdate logs the timing ratios. It then compares, for each known tag,
 * the pool's count with the scene's count, and checks that every pooled object is active, logging
 * an error for each mismatch.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPoolSanity : MonoBehaviour
{
	private float unityTime;

	private float fastObjectPoolTime;

	private float fastCachedObjectPoolTime;

	private GameObjectPool objectPool;

	private float nextPrintResultTime;

	private string findTag = "Enemy";

	private int iter = 1;

	private float printDelayDuration = 2f;

	public void FixedUpdate()
	{
		UpdateFindTimes();
	}

	public void LateUpdate()
	{
		if (Time.time > nextPrintResultTime)
		{
			PrintFindByTagTimeCheck();
			PrintFindByTagCountCheck();
			PrintGameObjectPoolActiveCheck();
			nextPrintResultTime = Time.time + printDelayDuration;
		}
	}

	private void UpdateFindTimes()
	{
		// The reference is refreshed from the singleton at the start of every step, so the
		// "cached" path only avoids the Instance lookup inside the loop.
		objectPool = MonoBehaviorSingleton<GameObjectPool>.Instance;
		for (int i = 0; i < iter; i++)
		{
			float startTime = Time.realtimeSinceStartup;
			GameObject.FindGameObjectsWithTag(findTag);
			unityTime += Time.realtimeSinceStartup - startTime;
			startTime = Time.realtimeSinceStartup;
			MonoBehaviorSingleton<GameObjectPool>.Instance.FindByTag(findTag);
			fastObjectPoolTime += Time.realtimeSinceStartup - startTime;
			startTime = Time.realtimeSinceStartup;
			objectPool.FindByTag(findTag);
			fastCachedObjectPoolTime += Time.realtimeSinceStartup - startTime;
		}
	}

	/// <summary>
	/// A pool count of 0 is never reported, so only non-empty pool sets that disagree are logged:
	/// pool 3 against scene 4 logs an error, but pool 0 against scene 4 does not.
	/// </summary>
	private bool PrintFindByTagCountCheck()
	{
		foreach (string tagName in Tags.AllTags())
		{
			int poolCount = MonoBehaviorSingleton<GameObjectPool>.Instance.FindByTag(tagName).Count;
			int sceneCount = GameObject.FindGameObjectsWithTag(tagName).Length;
			if (poolCount != sceneCount && poolCount != 0)
			{
				Debug.LogError("Inconsistent object counts found for tag: " + tagName + ", GameObjectPool: " + poolCount + ",  GameObject.FindByTag: " + sceneCount);
			}
		}
		return false;
	}

	private void PrintFindByTagTimeCheck()
	{
		Debug.Log("Unity/Fast: " + unityTime / fastObjectPoolTime + ", Unity/CachedFast: " + unityTime / fastCachedObjectPoolTime);
	}

	private void PrintGameObjectPoolActiveCheck()
	{
		foreach (string tagName in Tags.AllTags())
		{
			HashSet<GameObject> pooledObjects = MonoBehaviorSingleton<GameObjectPool>.Instance.FindByTag(tagName);
			int inactiveCount = 0;
			foreach (GameObject pooledObject in pooledObjects)
			{
				// An object counts as inactive when it or any of its parents is disabled.
				if (!pooledObject.activeInHierarchy || !pooledObject.activeSelf)
				{
					inactiveCount++;
				}
			}
			if (inactiveCount > 0)
			{
				Debug.LogError("Found " + inactiveCount + " " + tagName + " objects that are inactive in the GameObjectPool");
			}
		}
	}
}
