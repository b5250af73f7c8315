/// <summary>
/// Replays a level node click through ExecuteQueue.
/// </summary>
public class LevelNodeClickExecutable : ImmediateExecutable
{
	public LevelNodeController levelNodeController;

	public LevelNodeClickExecutable(LevelNodeController levelNodeController) : base(-1)
	{
		this.levelNodeController = levelNodeController;
	}

	public override void Execute()
	{
		// The node may already be destroyed, so a null reference is skipped.
		if (levelNodeController == null) { return; }

		levelNodeController.Clicked();
	}
}
