using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses scene objects built from prefabs. Retrieve hands out a stored object of the same pool
/// name (customizeName, else the prefab name) or instantiates the prefab; the object's
/// PoolFactory is told which happened. Store deactivates an object and keeps it for reuse.
/// Pooled objects belong to the scene they were made in: a scene load forgets them all.
/// </summary>
public class GameObjectPool : MonoBehaviorSingleton<GameObjectPool>
{
	private Dictionary<string, Stack<GameObject>> storedObjects = new Dictionary<string, Stack<GameObject>>();

	private Dictionary<GameObject, string> poolNames = new Dictionary<GameObject, string>();

	protected override void Awake()
	{
		base.Awake();
		MonoBehaviorSingleton<SceneController>.Instance.PreLevelLoad += OnPreLevelLoad;
	}

	private void OnDestroy()
	{
		MonoBehaviorSingleton<SceneController>.Instance.PreLevelLoad -= OnPreLevelLoad;
	}

	/// <summary>
	/// The object keeps the prefab's position.
	/// </summary>
	public GameObject Retrieve(string prefabName, string customizeKey = null, string customizeName = null)
	{
		return Retrieve(prefabName, customizeKey, customizeName, false, Vector3.zero);
	}

	public GameObject Retrieve(string prefabName, Vector3 position, string customizeKey = null, string customizeName = null)
	{
		return Retrieve(prefabName, customizeKey, customizeName, true, position);
	}

	/// <summary>
	/// The position is set before the object wakes or is re-enabled. The object is named after
	/// its pool. customizeKey tells the factory what to become (for example a projectile's
	/// definition name).
	/// </summary>
	private GameObject Retrieve(string prefabName, string customizeKey, string customizeName, bool positioned, Vector3 position)
	{
		string poolName = customizeName ?? prefabName;
		Stack<GameObject> stored = storedObjects.ValueForKey(poolName);
		if (stored != null && stored.Count > 0)
		{
			GameObject pooledObject = stored.Pop();
			if (positioned)
			{
				pooledObject.transform.position = position;
			}
			pooledObject.SetActive(true);
			PoolFactory pooledFactory = pooledObject.GetComponent<PoolFactory>();
			if (pooledFactory != null)
			{
				pooledFactory.OnPooledRetrieve(customizeKey);
			}
			return pooledObject;
		}
		GameObject prefab = Resources.Load<GameObject>(prefabName);
		GameObject gameObject = positioned ? Instantiate(prefab, position, Quaternion.identity) : Instantiate(prefab);
		gameObject.name = poolName;
		poolNames[gameObject] = poolName;
		PoolFactory poolFactory = gameObject.GetComponent<PoolFactory>();
		if (poolFactory != null)
		{
			poolFactory.OnInstantiatedRetrieve(customizeKey, customizeName);
		}
		return gameObject;
	}

	/// <summary>
	/// Deactivates the object and keeps it for its pool. An object the pool did not make, one
	/// already destroyed, or one stored already is left alone.
	/// </summary>
	public void Store(GameObject gameObject)
	{
		string poolName;
		if (gameObject == null || !poolNames.TryGetValue(gameObject, out poolName))
		{
			return;
		}
		Stack<GameObject> stored = storedObjects.ValueForKey(poolName);
		if (stored == null)
		{
			stored = new Stack<GameObject>();
			storedObjects[poolName] = stored;
		}
		if (stored.Contains(gameObject))
		{
			return;
		}
		gameObject.SetActive(false);
		stored.Push(gameObject);
	}

	/// <summary>
	/// The pooled objects now active in the scene that carry the tag.
	/// </summary>
	public HashSet<GameObject> FindByTag(string tag)
	{
		HashSet<GameObject> found = new HashSet<GameObject>();
		foreach (GameObject gameObject in poolNames.Keys)
		{
			if (gameObject != null && gameObject.activeInHierarchy && gameObject.tag == tag)
			{
				found.Add(gameObject);
			}
		}
		return found;
	}

	private void OnPreLevelLoad()
	{
		storedObjects.Clear();
		poolNames.Clear();
	}
}
