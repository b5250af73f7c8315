using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's daily mystery button; it opens the daily mystery dialog and can be pressed only
/// once the daily mystery is unlocked.
/// </summary>
public class DailyMysteryButtonController : MonoBehaviour
{
	public Button button;

	private void Awake()
	{
		button.onClick.AddListener(OnButtonPressed);
	}

	private void Start()
	{
		button.interactable = Session.DailyMysteryUnlocked;
	}

	private void OnButtonPressed()
	{
		DialogController.Get<DailyMysteryDialogController>().Show();
	}
}
