using UnityEngine;

/// <summary>
/// A behaviour of which the scene holds one: the last one awoken is the Instance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T> {
	public static T Instance { get; private set; }

	protected virtual void Awake() {
		Instance = (T)this;
	}
}
