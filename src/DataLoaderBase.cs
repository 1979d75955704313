using UnityEngine;

/// <summary>
/// What every DataLoader shares: where the shipped data lies.
/// </summary>
public static class DataLoaderBase {
	/// <summary>
	/// The folder of the data shipped with the game.
	/// </summary>
	public static string DataPathLocal {
		get { return Application.streamingAssetsPath; }
	}
}
