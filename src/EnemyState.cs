/// <summary>
/// A state of an enemy (walking, attacking, dead). Timings run in the enemy's own time: scaled
/// time times its TimeScale, so a slowed enemy walks, winds up and winds down slower.
/// </summary>
public class EnemyState : ControllerState<EnemyController>
{
	public EnemyState(EnemyController controller) : base(controller)
	{
	}

	protected float DeltaTime
	{
		get
		{
			return UnityEngine.Time.deltaTime * controller.TimeScale;
		}
	}
}
