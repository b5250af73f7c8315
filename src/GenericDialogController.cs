using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message with one button. The button closes the dialog, then runs its action when one was
/// given; without a button text the prefab's own label ("OK") stays.
/// </summary>
public class GenericDialogController : DialogController
{
	public TextLocalizer messageText;
	public TextLocalizer buttonText;
	public Button okButton;

	private VoidDelegate buttonAction;

	protected override void Awake()
	{
		base.Awake();
		Reset();
	}

	public override void Reset()
	{
		base.Reset();
		okButton.onClick.RemoveAllListeners();
		okButton.onClick.AddListener(OnOkButtonPressed);
	}

	public static GenericDialogController ShowDialogWithMessage(string message, string buttonText = null, VoidDelegate action = null)
	{
		GenericDialogController controller = Get<GenericDialogController>();
		controller.ShowWithMessage(message, buttonText, action);
		return controller;
	}

	public void ShowWithMessage(string message, string buttonText_ = null, VoidDelegate action = null)
	{
		messageText.text = message;

		if (buttonText_ != null)
		{
			buttonText.text = buttonText_;
		}

		buttonAction = action;
		Show();
	}

	public void OnOkButtonPressed()
	{
		VoidDelegate action = buttonAction;
		Dismiss();

		if (action != null)
		{
			action();
		}
	}
}
