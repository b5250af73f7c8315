/// <summary>
/// Shown by the battle's pause button, which stops the battle's time under this dialog's key.
/// Resuming (the resume button or the back key) dismisses it, and GameController then restores
/// the battle's time and input.
/// </summary>
public class PauseGameDialogController : DialogController
{
	public void OnResumeButtonPressed()
	{
		MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.pauseDialogButtonClick);
		Dismiss();
	}

	public override void Dismiss()
	{
		base.Dismiss();
		GameController.gameController.PauseDialogDismiss();
	}
}
