/// <summary>
/// Tutorial finger hint kinds: none, previous, left or right.
/// </summary>
public enum TutorialFingerType
{
	none, previous, left, right
}
