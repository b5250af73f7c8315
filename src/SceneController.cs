using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes by name and remembers the current and the previous one. PreLevelLoad is raised
/// before each load, while the old scene's objects are still alive.
/// </summary>
public class SceneController : MonoBehaviorSingleton<SceneController>
{
	public event VoidDelegate PreLevelLoad;

	private string _currentScene;

	private string _lastScene;

	private int _loadFrame = -1;

	public string CurrentScene
	{
		get
		{
			return _currentScene;
		}
	}

	public string LastScene
	{
		get
		{
			return _lastScene;
		}
	}

	/// <summary>
	/// True for the rest of the frame in which a load was started: the old scene is gone and the
	/// new one has not run a frame yet.
	/// </summary>
	public bool BetweenScenes
	{
		get
		{
			return _loadFrame == Time.frameCount;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		_currentScene = SceneManager.GetActiveScene().name;
	}

	public void LoadScene(string sceneName)
	{
		PreLevelLoad?.Invoke();
		_lastScene = _currentScene;
		_currentScene = sceneName;
		_loadFrame = Time.frameCount;
		SceneManager.LoadScene(sceneName);
	}

	public void LoadGameScene()
	{
		LoadScene("Game");
	}
}
