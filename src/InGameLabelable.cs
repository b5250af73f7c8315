/*
 * Gives a label's position, whether it is in world space, and whether it is flipped.
 */
using UnityEngine;

public interface InGameLabelable
{
	Vector3 LabelPosition { get; }
	bool InWorldSpace { get; }
	bool LabelUpsideDown { get; }
}
