using UnityEngine;

/// <summary>
/// Frames what a tutorial points at, in screen pixels from the bottom left: a rectangle, or a
/// circle when the target asks for one. A world-space target goes through Camera.main, and the
/// frame follows a live target every frame. ScreenRect keeps the framed area.
/// </summary>
public class HighlightDialogController : DialogController
{
	public RectTransform rectangleHighlight;
	public RectTransform circleHighlight;

	private InGameHighlightable highlightable;

	public Rect ScreenRect { get; private set; }

	public bool UseCircle { get; private set; }

	public void ShowForInGameHighlightable(InGameHighlightable highlightable_)
	{
		highlightable = highlightable_;
		PlaceForHighlightable();
		Show();
	}

	/// <summary>
	/// viewPortRect runs from (0, 0) at the bottom left to (1, 1) at the top right.
	/// </summary>
	public void ShowForViewPortRect(Rect viewPortRect, RectOffset margins, bool useCircle)
	{
		highlightable = null;
		Place(new Rect(viewPortRect.x * Screen.width, viewPortRect.y * Screen.height, viewPortRect.width * Screen.width, viewPortRect.height * Screen.height), margins, useCircle);
		Show();
	}

	private void LateUpdate()
	{
		Object target = highlightable as Object;
		if (target)
		{
			PlaceForHighlightable();
		}
	}

	/// <summary>
	/// HighlightPosition is the point of the box at HighlightAlignment (0.5, 0 is the bottom
	/// centre). World units become pixels at the camera's scale: the screen height shows twice the
	/// orthographic size.
	/// </summary>
	private void PlaceForHighlightable()
	{
		Vector3 position = highlightable.HighlightPosition;
		Vector2 size = highlightable.HighlightSize;
		if (highlightable.InWorldSpace)
		{
			Camera camera = Camera.main;
			position = camera.WorldToScreenPoint(position);
			size = size * (Screen.height / (2f * camera.orthographicSize));
		}
		Vector2 alignment = highlightable.HighlightAlignment;
		Place(new Rect(position.x - size.x * alignment.x, position.y - size.y * alignment.y, size.x, size.y), highlightable.Margins, highlightable.UseCircle);
	}

	/// <summary>
	/// Margins widen the rect on each side.
	/// </summary>
	private void Place(Rect rect, RectOffset margins, bool useCircle)
	{
		ScreenRect = new Rect(rect.x - margins.left, rect.y - margins.bottom, rect.width + margins.left + margins.right, rect.height + margins.bottom + margins.top);
		UseCircle = useCircle;

		rectangleHighlight.gameObject.SetActive(!useCircle);
		circleHighlight.gameObject.SetActive(useCircle);

		RectTransform frame = useCircle ? circleHighlight : rectangleHighlight;
		frame.pivot = new Vector2(0.5f, 0.5f);
		frame.position = new Vector3(ScreenRect.center.x, ScreenRect.center.y, 0f);
		frame.sizeDelta = ScreenRect.size;
	}
}
