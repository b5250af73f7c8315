using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's possible drops, one cell each, fed to its ScrollView. A cell is built from the
/// "ItemScrollCell" prefab: its Image shows the item and its TextLocalizer the count, "2" or a range
/// such as "1-3".
/// </summary>
public class ItemScrollController : MonoBehaviour, IScrollDelegate
{
	public ScrollView scrollView;
	public float cellSize = 80f;

	private List<DropDetail> dropDetails = new List<DropDetail>();

	void Awake()
	{
		scrollView.scrollDelegate = this;
	}

	public void SetupWithItems(List<DropDetail> dropDetails_)
	{
		dropDetails = dropDetails_;
		scrollView.RefreshCells();
	}

	public float CellSize(int index)
	{
		return cellSize;
	}

	public int CellCount
	{
		get
		{
			return dropDetails.Count;
		}
	}

	public GameObject CreateCellAtIndex(int index)
	{
		DropDetail dropDetail = dropDetails[index];
		GameObject cell = Object.Instantiate(Resources.Load<GameObject>("ItemScrollCell"));

		cell.GetComponentInChildren<Image>().sprite = Utility.LoadSprite(dropDetail.ItemDefinition.iconName);

		if (dropDetail.minCount == dropDetail.maxCount)
		{
			cell.GetComponentInChildren<TextLocalizer>().text = dropDetail.maxCount.ToString();
		}
		else
		{
			cell.GetComponentInChildren<TextLocalizer>().text = string.Format("{0}-{1}", dropDetail.minCount, dropDetail.maxCount);
		}

		return cell;
	}
}
