/// <summary>
/// The enemy is dead and out of the obstacles: it lies still for deathDuration, then goes back to
/// the pool.
/// </summary>
public class EnemyDeadState : EnemyState
{
	private float deathDuration = 1f;

	private float elapsed;

	public EnemyDeadState(EnemyController controller) : base(controller)
	{
	}

	public override void Enter()
	{
		elapsed = 0f;
	}

	public override void FixedUpdate()
	{
		elapsed += UnityEngine.Time.deltaTime;
		if (elapsed >= deathDuration)
		{
			MonoBehaviorSingleton<GameObjectPool>.Instance.Store(controller.gameObject);
		}
	}
}
