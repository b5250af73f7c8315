/*
 * Serializable LUT split direction: None, Horizontal or Vertical.
 */
using System;

[Serializable]
public enum LUTSplit
{
	None,
	Horizontal,
	Vertical
}
