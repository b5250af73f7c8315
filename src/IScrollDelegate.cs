/*
 * Supplies a scrolling list with its cell count, each cell's size and a new GameObject for each
 * index.
 */
using UnityEngine;

public interface IScrollDelegate
{
	float CellSize(int index);
	int CellCount { get; }
	GameObject CreateCellAtIndex(int index);
}
