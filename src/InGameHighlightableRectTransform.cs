using UnityEngine;

/// <summary>
/// Lets a tutorial highlight or label a UI element by its RectTransform: the highlight is the
/// element's rect around its pivot and the label points at the middle of its top edge. HUD parts
/// derive from it; an element drawn in the world (over an enemy) sets inWorldSpace.
/// </summary>
public class InGameHighlightableRectTransform : MonoBehaviour, InGameHighlightable, InGameLabelable
{
	public bool inWorldSpace;

	/// <summary>
	/// Set for an element near the top of the screen, whose label then points at its bottom edge
	/// from below.
	/// </summary>
	public bool labelUpsideDown;

	private RectTransform RectTransform
	{
		get
		{
			return GetComponent<RectTransform>();
		}
	}

	public Vector2 HighlightSize
	{
		get
		{
			Vector3 scale = transform.lossyScale;
			return new Vector2(RectTransform.sizeDelta.x * scale.x, RectTransform.sizeDelta.y * scale.y);
		}
	}

	public Vector2 HighlightAlignment
	{
		get
		{
			return RectTransform.pivot;
		}
	}

	public Vector3 HighlightPosition
	{
		get
		{
			return transform.position;
		}
	}

	public bool UseCircle
	{
		get
		{
			return false;
		}
	}

	public bool InWorldSpace
	{
		get
		{
			return inWorldSpace;
		}
	}

	public RectOffset Margins
	{
		get
		{
			return new RectOffset();
		}
	}

	/// <summary>
	/// With the pivot at the centre this is half the height above the position; an upside-down
	/// label points at the bottom edge instead.
	/// </summary>
	public Vector3 LabelPosition
	{
		get
		{
			Vector2 size = HighlightSize;
			float edge = labelUpsideDown ? -RectTransform.pivot.y : 1f - RectTransform.pivot.y;
			return transform.position + new Vector3((0.5f - RectTransform.pivot.x) * size.x, edge * size.y, 0f);
		}
	}

	public bool LabelUpsideDown
	{
		get
		{
			return labelUpsideDown;
		}
	}
}
