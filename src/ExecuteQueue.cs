using System.Collections.Generic;

/// <summary>
/// Runs queued actions one at a time. Each frame, unless one is still running, it starts the
/// first executable that can execute, highest Priority first and in queue order among equals, and
/// drops it once Completed. A scene load drops every executable that does not persist between
/// scenes; during the load frame only those that execute between scenes may start.
/// </summary>
public class ExecuteQueue : MonoBehaviorSingleton<ExecuteQueue>
{
	private List<Executable> executables = new List<Executable>();

	private Executable running;

	protected override void Awake()
	{
		base.Awake();
		MonoBehaviorSingleton<SceneController>.Instance.PreLevelLoad += OnPreLevelLoad;
	}

	private void OnDestroy()
	{
		MonoBehaviorSingleton<SceneController>.Instance.PreLevelLoad -= OnPreLevelLoad;
	}

	public void Enqueue(Executable executable)
	{
		executables.Add(executable);
	}

	/// <summary>
	/// Null, or an executable not queued, is ignored.
	/// </summary>
	public void Remove(Executable executable)
	{
		executables.Remove(executable);
		if (running == executable)
		{
			running = null;
		}
	}

	/// <summary>
	/// The first queued executable of type T, the one running included, or null.
	/// </summary>
	public T ExecutableOfType<T>() where T : class, Executable
	{
		foreach (Executable executable in executables)
		{
			if (executable is T)
			{
				return (T)executable;
			}
		}
		return null;
	}

	private void Update()
	{
		if (running != null)
		{
			if (!running.Completed)
			{
				return;
			}
			Remove(running);
		}
		bool betweenScenes = MonoBehaviorSingleton<SceneController>.Instance.BetweenScenes;
		Executable next = null;
		foreach (Executable executable in executables)
		{
			if ((next == null || executable.Priority > next.Priority) && (!betweenScenes || executable.ExecutesBetweenScenes) && executable.CanExecute)
			{
				next = executable;
			}
		}
		if (next == null)
		{
			return;
		}
		running = next;
		next.Execute();
		if (next.Completed)
		{
			Remove(next);
		}
	}

	private void OnPreLevelLoad()
	{
		for (int i = executables.Count - 1; i >= 0; i--)
		{
			if (!executables[i].PersistsBetweenScenes)
			{
				Remove(executables[i]);
			}
		}
	}
}
