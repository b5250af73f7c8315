/*
 * Holds a language's English and native names and whether TextMeshPro supports it, and sorts the
 * loaded languages by English name.
 */
using System.Collections.Generic;

public class LocalizationLanguage : System.IComparable<LocalizationLanguage>
{
    public string englishName;

    public string foreignName;

    public bool textMeshProSupported;

    public int CompareTo(LocalizationLanguage other)
    {
        return englishName.CompareTo(other.englishName);
    }

    public static List<LocalizationLanguage> SortedList()
    {
        // Copies the values into a new list, so sorting leaves the MetaData dictionary untouched.
        List<LocalizationLanguage> list = new List<LocalizationLanguage>(MetaData.Instance.localizationLanguages.Values);
        list.Sort();
        return list;
    }
}
