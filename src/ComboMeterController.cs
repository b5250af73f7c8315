using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's combo count. The meter (its content object) stays hidden while the tutorial hides
/// it, unless a tutorial highlight or label points at it.
/// </summary>
public class ComboMeterController : InGameHighlightableRectTransform
{
	public GameObject content;

	public Text comboText;

	void OnEnable()
	{
		Singleton<GameDispatch>.Instance.PlayerComboChanged += OnPlayerComboChanged;
	}

	void OnDisable()
	{
		Singleton<GameDispatch>.Instance.PlayerComboChanged -= OnPlayerComboChanged;
	}

	private void OnPlayerComboChanged(int comboCount)
	{
		Refresh();
	}

	public void Refresh()
	{
		content.SetActive(!TutorialController.ShouldHideComboMeter || TutorialController.ForceShowComboMeter);
		comboText.text = GameController.gameController.ComboCount.ToString();
	}
}
