using System;
using System.Collections.Generic;
using System.Linq;

public static class EnumerableExtensions
{
	/// <summary>
	/// Runs the action on each element, in order.
	/// </summary>
	public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
	{
		foreach (T item in source)
		{
			action(item);
		}
	}

	/// <summary>
	/// The elements in a random order (Fisher-Yates over a copy).
	/// </summary>
	public static IEnumerable<T> Randomize<T>(this IEnumerable<T> source)
	{
		T[] items = source.ToArray();
		for (int i = items.Length - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T item = items[i];
			items[i] = items[j];
			items[j] = item;
		}
		return items;
	}
}
