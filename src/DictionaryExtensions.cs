using System.Collections.Generic;

public static class DictionaryExtensions
{
	/// <summary>
	/// A new dictionary with the entries of both; on a repeated key the other's value wins.
	/// </summary>
	public static Dictionary<TKey, TValue> Merge<TKey, TValue>(this Dictionary<TKey, TValue> source, Dictionary<TKey, TValue> other)
	{
		Dictionary<TKey, TValue> result = new Dictionary<TKey, TValue>(source);
		foreach (KeyValuePair<TKey, TValue> pair in other)
		{
			result[pair.Key] = pair.Value;
		}
		return result;
	}
}
