using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The text of one in-battle tutorial step, in a panel placed by the step's dialog position. A
/// step that allows no input shows the continue button, which completes the step.
/// </summary>
public class TutorialDialogController : DialogController
{
	public TextLocalizer messageText;
	public RectTransform panel;
	public Button continueButton;

	protected override void Awake()
	{
		base.Awake();
		Reset();
	}

	public override void Reset()
	{
		base.Reset();
		continueButton.onClick.RemoveAllListeners();
		continueButton.onClick.AddListener(OnContinueButtonPressed);
	}

	/// <summary>
	/// Positions are in screen pixels from the bottom left. The anchor picks the top edge, the
	/// middle or the bottom edge; the offset, a fraction of the screen height, moves the panel in
	/// from a top or bottom edge and up from the middle. The panel's pivot follows the anchor so it
	/// stays on the screen. Without a dialog position the prefab's place is kept.
	/// </summary>
	public void SetTutorialDefinition(TutorialDefinition tutorialDefinition)
	{
		messageText.text = StringUtility.Localize(tutorialDefinition.text);
		continueButton.gameObject.SetActive(tutorialDefinition.inputsAllowed == TutorialAllowedInputs.none);

		DialogPositionDefinition dialogPosition = tutorialDefinition.dialogPosition;
		if (dialogPosition != null)
		{
			float y;
			if (dialogPosition.anchor == VerticalAnchor.top)
			{
				y = 1f - dialogPosition.offset;
				panel.pivot = new Vector2(0.5f, 1f);
			}
			else if (dialogPosition.anchor == VerticalAnchor.middle)
			{
				y = 0.5f + dialogPosition.offset;
				panel.pivot = new Vector2(0.5f, 0.5f);
			}
			else
			{
				y = dialogPosition.offset;
				panel.pivot = new Vector2(0.5f, 0f);
			}
			panel.position = new Vector3(Screen.width * 0.5f, Screen.height * y, 0f);
		}
	}

	/// <summary>
	/// CompleteStep dismisses this dialog and starts the chain's next step.
	/// </summary>
	public void OnContinueButtonPressed()
	{
		MonoBehaviorSingleton<TutorialController>.Instance.CompleteStep();
	}
}
