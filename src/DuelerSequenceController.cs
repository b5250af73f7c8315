/// <summary>
/// The move sequence shown over a dueling enemy; it sits on a child of the enemy's prefab (the
/// sequence is its art) and a tutorial can highlight or label it.
/// </summary>
public class DuelerSequenceController : InGameHighlightableRectTransform
{
}
