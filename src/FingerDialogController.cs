using UnityEngine;

/// <summary>
/// A finger showing which half of the screen to tap.
/// </summary>
public class FingerDialogController : DialogController
{
	public GameObject leftFinger;
	public GameObject rightFinger;

	public void ShowForFingerType(TutorialFingerType fingerType)
	{
		leftFinger.SetActive(fingerType == TutorialFingerType.left);
		rightFinger.SetActive(fingerType == TutorialFingerType.right);
		Show();
	}
}
