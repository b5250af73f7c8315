using TMPro;
using UnityEngine;

/// <summary>
/// A debug billboard of text lines over an actor.
/// </summary>
public class DebugListViewScript : MonoBehaviour
{
	public TextMeshPro textField1;

	public void SetTextField1(string text)
	{
		textField1.text = text;
	}
}
