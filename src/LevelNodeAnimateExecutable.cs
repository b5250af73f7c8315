/// <summary>
/// Plays a level node's unlock animation through ExecuteQueue, so the animation is not hidden
/// behind a dialog.
/// </summary>
public class LevelNodeAnimateExecutable : ImmediateExecutable
{
	public LevelNodeController levelNodeController;

	public LevelNodeAnimateExecutable(LevelNodeController levelNodeController) : base(-1)
	{
		this.levelNodeController = levelNodeController;
	}

	public override void Execute()
	{
		// The node may already be destroyed, so a null reference is skipped.
		if (levelNodeController == null) { return; }

		levelNodeController.AnimateUnlock();
	}
}
