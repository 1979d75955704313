/*
 * One text entry: an id plus its per-locale strings. TextGroupData reads and writes these through
 * its own custom XML code.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class TextData
{
	[SerializeField]
	private string id;

	[SerializeField]
	private I18nString texts;

	public TextData() { }

	public TextData(string id, I18nString texts)
	{
		this.id = id;
		this.texts = texts;
	}

	[XmlAttribute("id")]
	public string Id { get => id; set => id = value; }

	[XmlText]
	public I18nString Texts { get => texts; set => texts = value; }
}
