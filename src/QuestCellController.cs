using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One quest in the quest dialog: its name, icon and count toward the goal. The collect button
/// shows only while the quest is collectible; collecting gives the reward through the
/// items-obtained dialog and marks the quest collected.
/// </summary>
public class QuestCellController : MonoBehaviour
{
	public TextLocalizer nameText;
	public TextLocalizer progressText;
	public Image icon;
	public Button collectButton;
	public GameObject collectedMark;

	private QuestProgress questProgress;
	private VoidDelegate collectedAction;

	public QuestProgress QuestProgress
	{
		get { return questProgress; }
	}

	private void Awake()
	{
		collectButton.onClick.AddListener(OnCollectButtonPressed);
	}

	/// <summary>
	/// collectedAction runs after a collect.
	/// </summary>
	public void SetUpWithQuestProgress(QuestProgress questProgress_, VoidDelegate collectedAction_)
	{
		questProgress = questProgress_;
		collectedAction = collectedAction_;

		QuestDefinition questDefinition = questProgress.QuestDefinition;
		nameText.text = StringUtility.Localize(questDefinition.displayName);
		progressText.text = string.Format("{0}/{1}", questProgress.count, questDefinition.amount);
		icon.sprite = Utility.LoadSprite(questDefinition.iconName);
		collectButton.gameObject.SetActive(questProgress.Collectible);
		collectedMark.SetActive(questProgress.Collected);
	}

	private void OnCollectButtonPressed()
	{
		if (questProgress.Collect())
		{
			collectedAction();
		}
	}
}
