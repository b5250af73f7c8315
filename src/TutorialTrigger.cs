/// <summary>
/// Data for one tutorial trigger: event type plus keyword, direction, level, health visibility and
/// hero.
/// </summary>
public struct TutorialTrigger
{
	public TutorialTriggerType trigger;
	public string keyword;
	public int direction;
	public string level;
	public bool healthVisible;
	public string hero;
}
