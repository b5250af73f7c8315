/// <summary>
/// Contract for queued work: run it, report completion and readiness, priority and scene-transition
/// behavior.
/// </summary>
public interface Executable
{
	void Execute();
	bool Completed {get;}
	bool CanExecute {get;}
	bool PersistsBetweenScenes { get; }
	int Priority { get; }
	bool ExecutesBetweenScenes { get; }

}
