/*
 * A named group of texts that reads and writes its own XML. The group's id is an attribute. Each
 * child "text" element carries an id attribute and one child element per locale, parsed into an
 * I18nString. LocaleManager combines the group id with each text id to form its lookup keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class TextGroupData : IXmlSerializable
{
	[SerializeField]
	private string id;

	[SerializeField]
	private List<TextData> texts = new List<TextData>();

	[XmlAttribute("id")]
	public string Id { get => id; set => id = value; }

	[XmlElement("text")]
	public List<TextData> Texts { get => texts; set => texts = value; }

	public string[] GetPopupKeys()
	{
		// Builds "group/text" keys in list order, for example "menu/title";
		// I18nUILocaleBase.ChangePopupId turns these back into "menu_title".
		string[] ids = new string[texts.Count];

		int i = 0;
		foreach (var text in texts)
		{
			ids[i] = id + "/" + text.Id;
			i++;
		}

		return ids;
	}

	public TextData this[int index] { get { return texts[index]; } }

	/// <summary>
	/// Returns the first text with an exact, case-sensitive id match, or null.
	/// </summary>
	public TextData this[string id] { get { return texts.FirstOrDefault((t) => t.Id.Equals(id)); } }

	public XmlSchema GetSchema()
	{
		return null;
	}

	public void ReadXml(XmlReader reader)
	{
		id = reader.GetAttribute("id");

		if (reader.IsEmptyElement)
		{
			reader.Read();
			return;
		}

		// The inner XML is wrapped in a root so several sibling text elements parse as one
		// document. Parsed texts are appended to the existing list.
		string xml = string.Format("<data>{0}</data>", reader.ReadInnerXml());
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xml);

		foreach (XmlElement textNode in doc.DocumentElement.ChildNodes)
		{
			string textId = textNode.GetAttribute("id");
			I18nString str = new I18nString();
			// Each text's locale children get the same wrapping before I18nBaseString parses them.
			string xmlText = string.Format("<data>{0}</data>", textNode.InnerXml);
			str.ReadXml(xmlText);
			texts.Add(new TextData(textId, str));
		}
	}

	public void WriteXml(XmlWriter writer)
	{
		writer.WriteAttributeString("id", id);

		foreach (var text in texts)
		{
			writer.WriteStartElement("text");
			writer.WriteAttributeString("id", text.Id);
			text.Texts.WriteXml(writer);
			writer.WriteEndElement();
		}
	}
}
