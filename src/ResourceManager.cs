/*
 * Gives the game's pictures from Resources by the ids of the data (city stamps, location pictures
 * and suspect portraits) and the colours of the shields.
 */
using UnityEngine;

public class ResourceManager : Controller<ResourceManager> {
	private const string CityStampPath = "cities/{0}_stamp";
	private const string LocationPath = "locations/{0}_{1}";
	private const string SuspectPath = "suspects/{0}";

	/// <summary>
	/// Indexed by shield id: bronze 0, silver 1, gold 2.
	/// </summary>
	[SerializeField]
	private Color[] shieldColors = {
		new Color32(205, 127, 50, 255),
		new Color32(192, 192, 192, 255),
		new Color32(255, 215, 0, 255)
	};

	public override void Init() {
		InitCompleted();
	}

	public override void Load() {
		base.Load();

		LoadCompleted();
	}

	public Sprite GetCityStampSprite(string cityId) {
		return Resources.Load<Sprite>(string.Format(CityStampPath, cityId));
	}

	public Sprite GetLocationSprite(string cityId, int locationId) {
		return Resources.Load<Sprite>(string.Format(LocationPath, cityId, locationId));
	}

	public Sprite GetSuspectSprite(string id) {
		return Resources.Load<Sprite>(string.Format(SuspectPath, id));
	}

	/// <summary>
	/// The colour of the shield, or null for an id that is no shield.
	/// </summary>
	public Color? GetShieldColor(int shieldId) {
		return shieldId >= 0 && shieldId < shieldColors.Length ? shieldColors[shieldId] : (Color?)null;
	}
}
