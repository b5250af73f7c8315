/// <summary>
/// Shows a dialog through ExecuteQueue: the show action runs once no other dialog is up and the
/// optional condition holds, and the executable completes when the dialog is no longer showing.
/// </summary>
public class DialogExecutable : Executable
{
	public DialogController dialogController;

	private VoidDelegate showAction;

	private bool persistsBetweenScenes;

	private BoolDelegate condition;

	private bool executed;

	public DialogExecutable(DialogController dialogController, VoidDelegate showAction, bool persistsBetweenScenes = false, BoolDelegate condition = null)
	{
		this.dialogController = dialogController;
		this.showAction = showAction;
		this.persistsBetweenScenes = persistsBetweenScenes;
		this.condition = condition;
	}

	void Executable.Execute()
	{
		executed = true;
		showAction();
	}

	/// <summary>
	/// A dismissed dialog is destroyed, which also counts as done.
	/// </summary>
	bool Executable.Completed
	{
		get
		{
			return executed && (dialogController == null || !dialogController.Showing);
		}
	}

	bool Executable.CanExecute
	{
		get
		{
			return !DialogController.DialogsActive && (condition == null || condition());
		}
	}

	bool Executable.PersistsBetweenScenes
	{
		get
		{
			return persistsBetweenScenes;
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
