using UnityEngine;

/// <summary>
/// An arrow with a short text pointing at a tutorial target, in screen pixels from the bottom
/// left. The arrow's tip sits on the target and the text just above it; an upside-down label
/// points up from below. A world-space target goes through Camera.main, and the arrow follows a
/// live target every frame. ScreenPosition keeps the point.
/// </summary>
public class LabelArrowDialogController : DialogController
{
	public RectTransform arrow;
	public TextLocalizer labelText;
	public float labelDistance = 120f;

	private InGameLabelable labelable;

	public Vector3 ScreenPosition { get; private set; }

	public void ShowForInGameLabelable(InGameLabelable labelable_, string text)
	{
		labelable = labelable_;
		labelText.text = StringUtility.Localize(text);
		PlaceForLabelable();
		Show();
	}

	/// <summary>
	/// viewPortPosition runs from (0, 0) at the bottom left to (1, 1) at the top right.
	/// </summary>
	public void ShowForViewPortPosition(Vector2 viewPortPosition, string text)
	{
		labelable = null;
		labelText.text = StringUtility.Localize(text);
		Place(new Vector3(viewPortPosition.x * Screen.width, viewPortPosition.y * Screen.height, 0f), false);
		Show();
	}

	private void LateUpdate()
	{
		Object target = labelable as Object;
		if (target)
		{
			PlaceForLabelable();
		}
	}

	private void PlaceForLabelable()
	{
		Vector3 position = labelable.LabelPosition;
		if (labelable.InWorldSpace)
		{
			position = Camera.main.WorldToScreenPoint(position);
		}
		Place(position, labelable.LabelUpsideDown);
	}

	private void Place(Vector3 position, bool upsideDown)
	{
		ScreenPosition = new Vector3(position.x, position.y, 0f);
		arrow.position = ScreenPosition;
		arrow.localEulerAngles = new Vector3(0f, 0f, upsideDown ? 180f : 0f);
		labelText.transform.position = ScreenPosition + new Vector3(0f, upsideDown ? -labelDistance : labelDistance, 0f);
	}
}
