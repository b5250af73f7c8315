using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the player's quests, one QuestCellController per quest in User.QuestProgresses, and
/// rebuilds the list when one is collected, since collecting starts the next quest of its chain.
/// Scrolling is the scroll view's: turning it off holds the list where it is.
/// </summary>
public class QuestDialogController : DialogController, IScrollDelegate
{
	public ScrollView scrollView;
	public Button closeButton;
	public float cellHeight = 160f;

	private List<QuestProgress> questProgresses = new List<QuestProgress>();
	private List<QuestCellController> questCellControllers = new List<QuestCellController>();

	protected override void Awake()
	{
		base.Awake();
		scrollView.scrollDelegate = this;
		Reset();
	}

	public override void Reset()
	{
		base.Reset();
		closeButton.onClick.RemoveAllListeners();
		closeButton.onClick.AddListener(Dismiss);
	}

	public override void Show()
	{
		RefreshCells();
		base.Show();
	}

	public bool ScrollEnabled
	{
		get { return scrollView.enabled; }
		set { scrollView.enabled = value; }
	}

	public void RefreshCells()
	{
		questProgresses.Clear();
		questProgresses.AddRange(User.Instance.QuestProgresses.Values);
		questCellControllers.Clear();
		scrollView.RefreshCells();
	}

	public float CellSize(int index)
	{
		return cellHeight;
	}

	public int CellCount
	{
		get { return questProgresses.Count; }
	}

	public GameObject CreateCellAtIndex(int index)
	{
		QuestCellController questCellController = Get<QuestCellController>();
		questCellController.SetUpWithQuestProgress(questProgresses[index], RefreshCells);
		questCellControllers.Add(questCellController);
		return questCellController.gameObject;
	}

	/// <summary>
	/// The first quest ready to collect, or null.
	/// </summary>
	public QuestProgress FindCollectibleQuestProgress()
	{
		foreach (QuestProgress questProgress in questProgresses)
		{
			if (questProgress.Collectible)
			{
				return questProgress;
			}
		}
		return null;
	}

	public QuestCellController FindQuestCellControllerForQuestProgress(QuestProgress questProgress)
	{
		foreach (QuestCellController questCellController in questCellControllers)
		{
			if (questCellController.QuestProgress == questProgress)
			{
				return questCellController;
			}
		}
		return null;
	}

	/// <summary>
	/// Scrolls so the quest's cell is at the top of the list: cells stack downward, so the content
	/// moves up by the height of the cells above it.
	/// </summary>
	public void SetPositionToQuestProgress(QuestProgress questProgress)
	{
		float offset = 0f;
		for (int i = 0; i < questProgresses.Count && questProgresses[i] != questProgress; ++i)
		{
			offset += CellSize(i);
		}
		Vector3 position = scrollView.content.localPosition;
		scrollView.content.localPosition = new Vector3(position.x, offset, position.z);
	}
}
