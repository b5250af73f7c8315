/// <summary>
/// Plays a level node's unlock animation through ExecuteQueue. It reports done at once and cannot
/// run while any dialog is active, so the animation is not hidden behind one.
/// </summary>
public class LevelNodeAnimateExecutable : Executable
{
	public LevelNodeController levelNodeController;

	public LevelNodeAnimateExecutable(LevelNodeController levelNodeController)
	{
		this.levelNodeController = levelNodeController;
	}

	void Executable.Execute()
	{
		// The node may already be destroyed, so a null reference is skipped.
		if (levelNodeController == null) { return; }

		levelNodeController.AnimateUnlock();
	}

	bool Executable.Completed
	{
		get
		{
			return true;
		}
	}

	bool Executable.CanExecute
	{
		get
		{
			return !DialogController.DialogsActive;
		}
	}

	bool Executable.PersistsBetweenScenes
	{
		get
		{
			return false;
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
			return -1;
		}
	}
}
