using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the items a purchase, ad or reward gave, one row per item. Whoever shows it sets
/// dismissedAction to the purchase's success, so that runs once the player closes the dialog.
/// </summary>
public class ItemsObtainedDialogController : DialogController
{
	public TextLocalizer messageText;
	public Image icon;
	public Transform rowContainer;
	public Button closeButton;

	protected override void Awake()
	{
		base.Awake();
		Reset();
	}

	public override void Reset()
	{
		base.Reset();
		closeButton.onClick.RemoveAllListeners();
		closeButton.onClick.AddListener(Dismiss);
	}

	/// <summary>
	/// A null message or icon keeps the prefab's own; names with no item definition and counts of
	/// zero or less get no row.
	/// </summary>
	public void ShowWithItems(Dictionary<string, int> items, string message, string iconName)
	{
		if (message != null)
		{
			messageText.text = message;
		}

		if (iconName != null)
		{
			icon.sprite = Utility.LoadSprite(iconName);
		}

		foreach (KeyValuePair<string, int> item in items)
		{
			ItemDefinition itemDefinition = MetaData.Instance.ItemDefinitionForName(item.Key);

			if (itemDefinition == null || item.Value <= 0)
			{
				continue;
			}

			LevelCompleteRewardRowController row = Get<LevelCompleteRewardRowController>();
			row.transform.SetParent(rowContainer, false);
			row.SetUpBonusRow(itemDefinition, item.Value);
		}

		Show();
	}
}
