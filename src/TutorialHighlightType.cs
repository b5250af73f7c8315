/// <summary>
/// Tutorial highlight targets, with the same members in the same order as TutorialLabelType, so
/// their values line up.
/// </summary>
public enum TutorialHighlightType
{
	none, triggerer, previous, rangeMeter, rangeMeterLeft, rangeMeterRight, rangeMeterAbility, 
	screenLeft, screenRight, triggererHealth, triggererSequence, player, goalMeter, playerHealth, comboMeter, triggererDuelerSequence, topRightHud
}
