using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of a reward list: the item's icon, name and count. The defeat dialog and the
/// items-obtained dialog both list their items with it.
/// </summary>
public class LevelCompleteRewardRowController : MonoBehaviour
{
	public Image icon;
	public TextLocalizer nameText;
	public TextLocalizer countText;

	public void SetUpBonusRow(ItemDefinition itemDefinition, int count)
	{
		icon.sprite = Utility.LoadSprite(itemDefinition.iconName);
		nameText.text = itemDefinition.displayName;
		countText.text = string.Format("x{0}", count);
	}
}
