using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Localized strings and string hashes.
/// </summary>
public static class StringUtility
{
	/// <summary>
	/// The text for key in the player's language with {0}, {1}… filled from args. A key with no
	/// text gives the key itself.
	/// </summary>
	public static string Localize(string key, params object[] args)
	{
		string text = null;
		if (MetaData.Instance != null && MetaData.Instance.localizationMap != null)
		{
			text = MetaData.Instance.localizationMap.StringForKey(User.Settings.language, key);
		}
		if (text == null)
		{
			return key;
		}
		if (args == null || args.Length == 0)
		{
			return text;
		}
		return string.Format(text, args);
	}

	/// <summary>
	/// Lower-case hex MD5 of the string's UTF-8 bytes.
	/// </summary>
	public static string Md5Sum(string text)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
		StringBuilder builder = new StringBuilder();
		foreach (byte b in hash)
		{
			builder.Append(b.ToString("x2"));
		}
		return builder.ToString();
	}
}
