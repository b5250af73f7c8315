/// <summary>
/// Moves between the game's scenes through SceneController.
/// </summary>
public static class NavigationUtility
{
	/// <summary>
	/// Set on the way back from a level so the regional map reopens that level's info dialog; the
	/// map clears it once used.
	/// </summary>
	public static bool openToLevelInfo;

	public static void GoToGame()
	{
		MonoBehaviorSingleton<SceneController>.Instance.LoadGameScene();
	}

	public static void GoToWorldMap()
	{
		MonoBehaviorSingleton<SceneController>.Instance.LoadScene("WorldMap");
	}

	public static void GoToRegionalMap()
	{
		MonoBehaviorSingleton<SceneController>.Instance.LoadScene("RegionalMap");
	}

	/// <summary>
	/// Back to the regional map the level was picked from, with its info dialog open again; an
	/// encounter has no level node to reopen.
	/// </summary>
	public static void GoToPreGameScene()
	{
		openToLevelInfo = !Session.DistressLevel;
		GoToRegionalMap();
	}
}
