using System.Collections.Generic;

/// <summary>
/// The game's strings: language name (a key of MetaData's localizationLanguages, e.g. "English")
/// to string key to text. In MetaData.json it is a plain object of objects.
/// </summary>
public class LocalizationMap : Dictionary<string, Dictionary<string, string>>
{
	public const string defaultLanguage = "English";

	/// <summary>
	/// A language that is unset, unknown or lacks the key falls back to English; null when no
	/// language has the key.
	/// </summary>
	public string StringForKey(string language, string key)
	{
		string text = this.ValueForKey(language ?? defaultLanguage).ValueForKey(key);
		if (text == null && language != defaultLanguage)
		{
			text = this.ValueForKey(defaultLanguage).ValueForKey(key);
		}
		return text;
	}
}
