/*
 * Describes a highlight: size, alignment, position, circle shape, world-space flag and margins.
 */
using UnityEngine;

public interface InGameHighlightable
{
	Vector2 HighlightSize { get; }
	Vector2 HighlightAlignment { get; }
	Vector3 HighlightPosition { get; }
	bool UseCircle { get; }
	bool InWorldSpace { get; }
	RectOffset Margins { get; }
}
