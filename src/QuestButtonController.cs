using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's quest button; container is what a tutorial highlights. Pressing it opens the quest
/// dialog.
/// </summary>
public class QuestButtonController : MonoBehaviour
{
	public Transform container;
	public Button button;

	private void Awake()
	{
		button.onClick.AddListener(OnButtonPressed);
	}

	private void OnButtonPressed()
	{
		DialogController.Get<QuestDialogController>().Show();
	}
}
