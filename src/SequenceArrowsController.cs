/// <summary>
/// The arrows over an enemy that show the sides it must be struck from, in order; they sit on a
/// child of the enemy's prefab (the arrows are its art) and a tutorial can highlight or label them.
/// </summary>
public class SequenceArrowsController : InGameHighlightableRectTransform
{
}
