/// <summary>
/// Tutorial label targets, matching TutorialHighlightType member for member, so the numeric values
/// of the two enums coincide.
/// </summary>
public enum TutorialLabelType
{
	none, triggerer, previous, rangeMeter, rangeMeterLeft, rangeMeterRight, rangeMeterAbility, 
	screenLeft, screenRight, triggererHealth, triggererSequence, player, goalMeter, playerHealth, comboMeter, triggererDuelerSequence, topRightHud
}
