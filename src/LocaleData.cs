/*
 * Root of the localization XML: default culture, available cultures and text groups. The current
 * culture is runtime-only state set by LocaleManager and is never written to the file.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[XmlRoot("data")]
public class LocaleData
{
	[SerializeField]
	private CultureData defaultCulture;

	[SerializeField]
	private CultureData currentCulture;

	[SerializeField]
	private List<CultureData> availableCultures;

	[SerializeField]
	private List<TextGroupData> textGroups;

	[XmlElement("default_culture")]
	public CultureData DefaultCulture { get => defaultCulture; set => defaultCulture = value; }

	[XmlIgnore]
	public CultureData CurrentCulture { get => currentCulture; set => currentCulture = value; }

	[XmlArray("available_cultures")]
	[XmlArrayItem("culture")]
	public List<CultureData> AvailableCultures { get => availableCultures; set => availableCultures = value; }

	[XmlArray("text_groups")]
	[XmlArrayItem("text_group")]
	public List<TextGroupData> TextGroups { get => textGroups; set => textGroups = value; }

	public TextGroupData GetGroup(string id)
	{
		// Matches group ids exactly and case-sensitively; returns null when absent.
		return textGroups.FirstOrDefault((g) => g.Id.Equals(id));
	}
}
