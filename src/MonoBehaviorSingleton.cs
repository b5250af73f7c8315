using UnityEngine;

/// <summary>
/// One live component of type T. The first use finds one in the scene or creates it on its own
/// GameObject named after T, which is kept across scene loads. A destroyed instance is looked up
/// again on the next use.
/// </summary>
public class MonoBehaviorSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
			}
			if (_instance == null)
			{
				GameObject gameObject = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(gameObject);
				_instance = gameObject.AddComponent<T>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// An instance placed in a scene registers itself, unless another one is already live.
	/// </summary>
	protected virtual void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
		}
	}
}
