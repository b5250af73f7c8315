/// <summary>
/// An enemy's stats over EnemyStat. Each starts from its EnemyDefinition (TimeScale from 1); the
/// game difficulty, endless waves and abilities set their multipliers per source.
/// </summary>
public class EnemyValueArray : ValueArray<EnemyStat>
{
	public EnemyDefinition enemyDefinition;

	protected override float BaseValue(int index)
	{
		switch ((EnemyStat)index)
		{
		case EnemyStat.MaxHealth:
			return enemyDefinition.maxHealth;
		case EnemyStat.Scale:
			return enemyDefinition.scale;
		case EnemyStat.Speed:
			return enemyDefinition.speed;
		case EnemyStat.Strength:
			return enemyDefinition.strength;
		case EnemyStat.TimeScale:
			return 1f;
		case EnemyStat.WindDownDuration:
			return enemyDefinition.windDownDuration;
		case EnemyStat.WindUpDuration:
			return enemyDefinition.windUpDuration;
		default:
			return 0f;
		}
	}

	public float MaxHealth { get { return this[EnemyStat.MaxHealth]; } }

	public float Scale { get { return this[EnemyStat.Scale]; } }

	public float Speed { get { return this[EnemyStat.Speed]; } }

	public float Strength { get { return this[EnemyStat.Strength]; } }

	public float TimeScale { get { return this[EnemyStat.TimeScale]; } }

	public float WindDownDuration { get { return this[EnemyStat.WindDownDuration]; } }

	public float WindUpDuration { get { return this[EnemyStat.WindUpDuration]; } }
}
