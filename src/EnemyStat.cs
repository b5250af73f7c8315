/// <summary>
/// Seven enemy stat keys; LastElement comes after them with the value 7.
/// </summary>
public enum EnemyStat
{
	MaxHealth,
	Scale,
	Speed,
	Strength,
	TimeScale,
	WindDownDuration,
	WindUpDuration,
	LastElement
}
