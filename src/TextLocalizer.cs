using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Label component that writes through to the text component on its object: a Text,
/// TextMeshPro or TextMeshProUGUI. An object with none gets a Text on first use.
/// </summary>
public class TextLocalizer : MonoBehaviour
{
	private Text _uiText;

	private TextMeshPro _textMeshPro;

	private TextMeshProUGUI _textMeshProUGUI;

	private bool _found;

	public string text
	{
		get
		{
			Find();
			if (_textMeshPro != null)
			{
				return _textMeshPro.text;
			}
			if (_textMeshProUGUI != null)
			{
				return _textMeshProUGUI.text;
			}
			return _uiText.text;
		}
		set
		{
			Find();
			if (_textMeshPro != null)
			{
				_textMeshPro.text = value;
			}
			else if (_textMeshProUGUI != null)
			{
				_textMeshProUGUI.text = value;
			}
			else
			{
				_uiText.text = value;
			}
		}
	}

	public Color color
	{
		get
		{
			Find();
			if (_textMeshPro != null)
			{
				return _textMeshPro.color;
			}
			if (_textMeshProUGUI != null)
			{
				return _textMeshProUGUI.color;
			}
			return _uiText.color;
		}
		set
		{
			Find();
			if (_textMeshPro != null)
			{
				_textMeshPro.color = value;
			}
			else if (_textMeshProUGUI != null)
			{
				_textMeshProUGUI.color = value;
			}
			else
			{
				_uiText.color = value;
			}
		}
	}

	/// <summary>
	/// The string for key in the player's language, arguments filled in; see StringUtility.
	/// </summary>
	public static string Localize(string key, params object[] args)
	{
		return StringUtility.Localize(key, args);
	}

	private void Find()
	{
		if (_found)
		{
			return;
		}
		_found = true;
		_textMeshPro = GetComponent<TextMeshPro>();
		_textMeshProUGUI = GetComponent<TextMeshProUGUI>();
		_uiText = GetComponent<Text>();
		if (_textMeshPro == null && _textMeshProUGUI == null && _uiText == null)
		{
			_uiText = gameObject.AddComponent<Text>();
		}
	}
}
