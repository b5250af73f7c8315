using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A vertical list whose cells come from its scrollDelegate. RefreshCells drops the old cells and
/// stacks new ones downward under content, each CellSize below the one before.
/// </summary>
public class ScrollView : MonoBehaviour
{
	public Transform content;

	[HideInInspector]
	public IScrollDelegate scrollDelegate;

	private List<GameObject> cells = new List<GameObject>();

	public void RefreshCells()
	{
		foreach (GameObject cell in cells)
		{
			Destroy(cell);
		}
		cells.Clear();

		float offset = 0f;
		for (int i = 0; i < scrollDelegate.CellCount; ++i)
		{
			GameObject cell = scrollDelegate.CreateCellAtIndex(i);
			cell.transform.SetParent(content, false);
			cell.transform.localPosition = new Vector3(0f, -offset, 0f);
			offset += scrollDelegate.CellSize(i);
			cells.Add(cell);
		}
	}
}
