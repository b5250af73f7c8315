using UnityEngine;

/// <summary>
/// Sits on a pooled prefab and sets each copy up for its use: once when GameObjectPool
/// instantiates it and again each time a stored copy is handed out. Subclasses add the work; the
/// base gives a fresh copy the factory's tag.
/// </summary>
public class PoolFactory : MonoBehaviour
{
	public virtual void OnInstantiatedRetrieve(string customizeKey, string customizeName)
	{
		string tag = Tag();
		if (tag != null)
		{
			gameObject.tag = tag;
		}
	}

	public virtual void OnPooledRetrieve(string customizeKey)
	{
	}

	/// <summary>
	/// The tag pooled copies carry; null keeps the prefab's own.
	/// </summary>
	public virtual string Tag()
	{
		return null;
	}
}
