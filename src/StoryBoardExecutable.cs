/// <summary>
/// Plays a story board chain through ExecuteQueue once no dialog is up on a map (world or
/// regional), and completes when the chain's last board is done. It stays queued across scene loads.
/// </summary>
public class StoryBoardExecutable : Executable
{
	public StoryBoardDefinition storyBoardDefinition;

	private bool completed;

	public StoryBoardExecutable(StoryBoardDefinition storyBoardDefinition)
	{
		this.storyBoardDefinition = storyBoardDefinition;
	}

	void Executable.Execute()
	{
		MonoBehaviorSingleton<StoryBoardController>.Instance.PlayStoryBoard(storyBoardDefinition, () => completed = true);
	}

	bool Executable.Completed
	{
		get
		{
			return completed;
		}
	}

	bool Executable.CanExecute
	{
		get
		{
			string scene = MonoBehaviorSingleton<SceneController>.Instance.CurrentScene;
			return !DialogController.DialogsActive && (scene == "WorldMap" || scene == "RegionalMap");
		}
	}

	bool Executable.PersistsBetweenScenes
	{
		get
		{
			return true;
		}
	}

	bool Executable.ExecutesBetweenScenes
	{
		get
		{
			return false;
		}
	}

	int Executable.Priority
	{
		get
		{
			return 0;
		}
	}
}
