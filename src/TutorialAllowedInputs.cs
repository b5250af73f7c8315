/// <summary>
/// Which player inputs a tutorial step allows: all, left, right or none.
/// </summary>
public enum TutorialAllowedInputs
{
	all, left, right, none
}
