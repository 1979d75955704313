using System.Linq;
using UnityEngine;

public static class GameObjectExtensions
{
	/// <summary>
	/// The first component of the object that implements T, or the default of T.
	/// </summary>
	public static T GetInterface<T>(this GameObject source)
	{
		return source.GetComponents<Component>().OfType<T>().FirstOrDefault();
	}

	/// <summary>
	/// Every component of the object that implements T.
	/// </summary>
	public static T[] GetInterfaces<T>(this GameObject source)
	{
		return source.GetComponents<Component>().OfType<T>().ToArray();
	}

	public static T GetOrAddComponent<T>(this GameObject source) where T : Component
	{
		T component = source.GetComponent<T>();
		return component ? component : source.AddComponent<T>();
	}

	/// <summary>
	/// Sets the layer of the object and of all its descendants.
	/// </summary>
	public static void SetLayerRecursively(this GameObject source, int layer)
	{
		source.layer = layer;
		foreach (Transform child in source.transform)
		{
			child.gameObject.SetLayerRecursively(layer);
		}
	}
}
