/*
 * Serializable choice between Single and Dual LUT mode, valued 0 and 1.
 */
using System;

[Serializable]
public enum LUTMode
{
	Single,
	Dual
}
