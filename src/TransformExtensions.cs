using System.Collections.Generic;
using UnityEngine;

public static class TransformExtensions
{
	/// <summary>
	/// The direct children, in sibling order.
	/// </summary>
	public static IEnumerable<Transform> GetChildren(this Transform source)
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < source.childCount; i++)
		{
			children.Add(source.GetChild(i));
		}
		return children;
	}

	/// <summary>
	/// Local position zero, rotation identity, scale one.
	/// </summary>
	public static void Reset(this Transform source)
	{
		source.localPosition = Vector3.zero;
		source.localRotation = Quaternion.identity;
		source.localScale = Vector3.one;
	}
}
