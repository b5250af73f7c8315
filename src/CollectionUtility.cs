using System.Collections.Generic;

/// <summary>
/// Forgiving lookups on dictionaries and lists: a null collection, a null key or an index out of
/// range gives the default instead of throwing. Each can be called as an extension or statically.
/// </summary>
public static class CollectionUtility
{
	public static V ValueForKey<K, V>(this IDictionary<K, V> dictionary, K key, V defaultValue = default(V))
	{
		V value;
		if (dictionary == null || key == null || !dictionary.TryGetValue(key, out value))
		{
			return defaultValue;
		}
		return value;
	}

	/// <summary>
	/// Fills cachedValue on the first successful lookup, so later calls skip the dictionary. A
	/// missing key is not cached and gives defaultValue.
	/// </summary>
	public static V CachedValueForKey<V>(this IDictionary<string, V> dictionary, ref V cachedValue, string key, V defaultValue = null) where V : class
	{
		if (cachedValue == null)
		{
			cachedValue = dictionary.ValueForKey(key);
		}
		return cachedValue ?? defaultValue;
	}

	/// <summary>
	/// Resolves the keys to values once; keys with no value are left out. Null keys give null.
	/// </summary>
	public static List<V> CachedValuesForKeys<V>(this IDictionary<string, V> dictionary, ref List<V> cachedValues, List<string> keys) where V : class
	{
		if (cachedValues == null && keys != null)
		{
			cachedValues = new List<V>();
			foreach (string key in keys)
			{
				V value = dictionary.ValueForKey(key);
				if (value != null)
				{
					cachedValues.Add(value);
				}
			}
		}
		return cachedValues;
	}

	/// <summary>
	/// Creates the dictionary when it is null and returns it, so the caller can store it back.
	/// </summary>
	public static Dictionary<K, V> SetValueForKey<K, V>(this Dictionary<K, V> dictionary, K key, V value)
	{
		if (dictionary == null)
		{
			dictionary = new Dictionary<K, V>();
		}
		dictionary[key] = value;
		return dictionary;
	}

	/// <summary>
	/// The first key in enumeration order, which is meaningful only for a single-entry dictionary.
	/// </summary>
	public static K AnyKey<K, V>(this IDictionary<K, V> dictionary)
	{
		if (dictionary != null)
		{
			foreach (K key in dictionary.Keys)
			{
				return key;
			}
		}
		return default(K);
	}

	public static T AnyElement<T>(this IEnumerable<T> collection)
	{
		if (collection != null)
		{
			foreach (T element in collection)
			{
				return element;
			}
		}
		return default(T);
	}

	public static T ElementAtIndex<T>(this IList<T> list, int index)
	{
		return list.ElementAtIndex(index, default(T), default(T));
	}

	public static T ElementAtIndex<T>(this IList<T> list, int index, T defaultValue)
	{
		return list.ElementAtIndex(index, defaultValue, defaultValue);
	}

	/// <summary>
	/// defaultAbove is given past the end (and for a null list), defaultBelow below zero.
	/// </summary>
	public static T ElementAtIndex<T>(this IList<T> list, int index, T defaultAbove, T defaultBelow)
	{
		if (index < 0)
		{
			return defaultBelow;
		}
		if (list == null || index >= list.Count)
		{
			return defaultAbove;
		}
		return list[index];
	}

	public static T LastElement<T>(this IList<T> list, T defaultValue = default(T))
	{
		if (list == null || list.Count == 0)
		{
			return defaultValue;
		}
		return list[list.Count - 1];
	}

	/// <summary>
	/// The index is clamped into the list, so below zero gives the first element and past the end
	/// the last; an empty list gives the default.
	/// </summary>
	public static T ClampedElementAtIndex<T>(this IList<T> list, int index)
	{
		if (list == null || list.Count == 0)
		{
			return default(T);
		}
		if (index < 0)
		{
			index = 0;
		}
		if (index >= list.Count)
		{
			index = list.Count - 1;
		}
		return list[index];
	}
}
