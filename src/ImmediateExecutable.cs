/// <summary>
/// Base of the executables that run one action through ExecuteQueue: each reports done at once,
/// cannot run while any dialog is active and is dropped on a scene load.
/// </summary>
public abstract class ImmediateExecutable : Executable
{
	private int priority;

	protected ImmediateExecutable(int priority)
	{
		this.priority = priority;
	}

	public abstract void Execute();

	public bool Completed
	{
		get
		{
			return true;
		}
	}

	public bool CanExecute
	{
		get
		{
			return !DialogController.DialogsActive;
		}
	}

	public bool PersistsBetweenScenes
	{
		get
		{
			return false;
		}
	}

	public bool ExecutesBetweenScenes
	{
		get
		{
			return false;
		}
	}

	public int Priority
	{
		get
		{
			return priority;
		}
	}
}
