/// <summary>
/// Five tunable game settings; LastElement comes after them with the value 5.
/// </summary>
public enum GameSetting
{
	TimeScale,
	ComboBonusFraction,
	ComboBonusMin,
	ComboBonusMax,
	ComboRetentionMultiplier,
	LastElement
}
