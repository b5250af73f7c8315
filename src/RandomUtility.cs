using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random picks on lists, drawn from Unity's Random so a seeded run repeats.
/// </summary>
public static class RandomUtility
{
	/// <summary>
	/// A null or empty list gives the default.
	/// </summary>
	public static T RandomElement<T>(this IList<T> list)
	{
		if (list == null || list.Count == 0)
		{
			return default(T);
		}
		return list[Random.Range(0, list.Count)];
	}

	/// <summary>
	/// Shuffles in place (Fisher-Yates), every order equally likely.
	/// </summary>
	public static void Shuffle<T>(this IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T element = list[i];
			list[i] = list[j];
			list[j] = element;
		}
	}
}
