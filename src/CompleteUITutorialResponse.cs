/// <summary>
/// Response type derived from RequestResponse that adds no members.
/// </summary>
public class CompleteUITutorialResponse : RequestResponse
{
}
