using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every fixed step, times Unity's tag search against the pool's FindByTag. Every 2 seconds it logs
/// the ratios and checks that the pool agrees with the scene.
/// </summary>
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
		// Fetched each step so that the Instance lookup per call can be timed against this stored
		// reference.
		objectPool = MonoBehaviorSingleton<GameObjectPool>.Instance;
		for (int i = 0; i < iter; i++)
		{
			float realtimeSinceStartup = Time.realtimeSinceStartup;
			// FindGameObjectsWithTag returns only active objects, so it serves as the reference
			// count.
			GameObject.FindGameObjectsWithTag(findTag);
			unityTime += Time.realtimeSinceStartup - realtimeSinceStartup;
			realtimeSinceStartup = Time.realtimeSinceStartup;
			MonoBehaviorSingleton<GameObjectPool>.Instance.FindByTag(findTag);
			fastObjectPoolTime += Time.realtimeSinceStartup - realtimeSinceStartup;
			realtimeSinceStartup = Time.realtimeSinceStartup;
			objectPool.FindByTag(findTag);
			fastCachedObjectPoolTime += Time.realtimeSinceStartup - realtimeSinceStartup;
		}
	}

	private bool PrintFindByTagCountCheck()
	{
		foreach (string item in Tags.AllTags())
		{
			int count = MonoBehaviorSingleton<GameObjectPool>.Instance.FindByTag(item).Count;
			int num = GameObject.FindGameObjectsWithTag(item).Length;
			// A tag the pool tracks nothing for is not reported.
			if (count != num && count != 0)
			{
				Debug.LogError("Inconsistent object counts found for tag: " + item + ", GameObjectPool: " + count + ",  GameObject.FindByTag: " + num);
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
		foreach (string item in Tags.AllTags())
		{
			HashSet<GameObject> hashSet = MonoBehaviorSingleton<GameObjectPool>.Instance.FindByTag(item);
			int num = 0;
			foreach (GameObject item2 in hashSet)
			{
				// The pool's tag sets should hold only active objects; every inactive one found is
				// counted and logged.
				if (!item2.activeInHierarchy || !item2.activeSelf)
				{
					num++;
				}
			}
			if (num > 0)
			{
				Debug.LogError("Found " + num + " " + item + " objects that are inactive in the GameObjectPool");
			}
		}
	}
}
