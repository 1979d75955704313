using UnityEngine;

public static class ComponentExtensions
{
	/// <summary>
	/// The first component of the component's object that implements T, or the default of T.
	/// </summary>
	public static T GetInterface<T>(this Component source)
	{
		return source.gameObject.GetInterface<T>();
	}

	public static T GetOrAddComponent<T>(this Component source) where T : Component
	{
		return source.gameObject.GetOrAddComponent<T>();
	}
}
