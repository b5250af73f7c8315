/*
 * Queued action that replays a click on a region node once no dialog is open.
 */
using UnityEngine;

public class RegionNodeClickExecutable : Executable
{
	public RegionNodeController regionNodeController;

	public RegionNodeClickExecutable(RegionNodeController regionNodeController)
	{
		this.regionNodeController = regionNodeController;
	}

	void Executable.Execute ()
	{
		// A null node makes this a no-op, yet the action still reports itself complete.
		if (regionNodeController == null) { return; }

		regionNodeController.Clicked();
	}

	bool Executable.Completed {
		get {
			return true;
		}
	}

	bool Executable.CanExecute {
		get {
			// While any dialog is active the action waits, so the replayed click never opens on
			// top of another dialog.
			return !DialogController.DialogsActive;
		}
	}

	bool Executable.PersistsBetweenScenes {
		get {
			return false;
		}
	}

	bool Executable.ExecutesBetweenScenes {
		get {
			return false;
		}
	}

	int Executable.Priority {
		get {
			return -1;
		}
	}
}
