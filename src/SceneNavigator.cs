using UnityEngine;

/// <summary>
/// Finds the screens' behaviours in the loaded scene for scripts that wait on them.
/// </summary>
public static class SceneNavigator
{
	/// <summary>
	/// A live, active behaviour of type T, or null when the scene has none.
	/// </summary>
	public static T GetBehaviour<T>() where T : MonoBehaviour
	{
		return Object.FindObjectOfType<T>();
	}

	public static bool BehaviourLoaded<T>() where T : MonoBehaviour
	{
		return GetBehaviour<T>() != null;
	}
}
