/// <summary>
/// Keys for prioritized reset callbacks, bracketed by FirstReset and LastReset, with values rising
/// in declared order from 0.
/// </summary>
public enum ResetPriority
{
	FirstReset,
	PlayerPreviewController, 
	MaterialReset,
	StatsController,
	HealthBarController,
	RangeIndicatorController,
	EnemyController,
	PlayerController,
	ProjectileController,
	AnimateText,
	SequenceArrowsController,
	ObstacleInRangeHighlight,
	LandscapeGenerator,
	ParticlePoolFactory,
	PlayerStatsController,
	EquipmentController,
	WeaponController,
	MapObject,
	DebugController,
	AbilityButtonController,
	LookFront,
	LastReset,
}
