/// <summary>
/// Game events that can fire a tutorial, with none as the zero value.
/// </summary>
public enum TutorialTriggerType
{
	none, enemyIntro, enemyInRange, enemySwap, enemyBlock, enemyDeath, playerMiss, abilityActivate, abilityAvailable, gameStart, duelerEngage, playerDeath
}
