/*
 * Holds one text per locale as an ordered list of locale/text pairs, with lookups by position,
 * CultureInfo or locale string. Locale matching is ordinal and case-insensitive, so "EN-us" finds
 * an "en-US" entry. Both setters update a matching entry or append a new one. In XML, each pair
 * becomes a child element named after its locale with the text as CDATA. Reading parses those
 * children back, and TextGroupData also calls it directly.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class I18nBaseString : IXmlSerializable
{
	[SerializeField]
	private List<TextItemData> translatedStrings = new List<TextItemData>();

	public I18nBaseString() { }

	/// <summary>
	/// Pre-seeds one empty-text entry per culture, in the order given.
	/// </summary>
	public I18nBaseString(CultureData[] culturesData)
	{
		foreach (var cultureData in culturesData)
		{
			translatedStrings.Add(new TextItemData() { Locale = cultureData.Name, Text = string.Empty });
		}
	}

	public I18nBaseString(CultureInfo[] cultures)
	{
		foreach (var cultureInfo in cultures)
		{
			translatedStrings.Add(new TextItemData() { Locale = cultureInfo.Name, Text = string.Empty });
		}
	}

	public List<TextItemData> TranslatedStrings { get => translatedStrings; set => translatedStrings = value; }

	/// <summary>
	/// Positional access follows list order, which is insertion or file order rather than any
	/// culture order.
	/// </summary>
	public string this[int index]
	{
		get
		{
			return translatedStrings[index].Text;
		}
	}

	public string this[CultureInfo cultureInfo]
	{
		get
		{
			// Returns the first match when several entries differ only by case. A missing locale
			// yields null, not an empty string.
			TextItemData data = translatedStrings.FirstOrDefault((t) => t.Locale.Equals(cultureInfo.Name, System.StringComparison.OrdinalIgnoreCase));
			return data != null ? data.Text : null;
		}
		set
		{
			TextItemData data = translatedStrings.FirstOrDefault((t) => t.Locale.Equals(cultureInfo.Name, System.StringComparison.OrdinalIgnoreCase));

			if (data == null)
			{
				data = new TextItemData();
				data.Locale = cultureInfo.Name;
				data.Text = value;
				translatedStrings.Add(data);
			}
			else
			{
				data.Text = value;
			}
		}
	}

	public string this[string locale]
	{
		get
		{
			TextItemData data = translatedStrings.FirstOrDefault((t) => t.Locale.Equals(locale, System.StringComparison.OrdinalIgnoreCase));
			return data != null ? data.Text : null;
		}
		set
		{
			TextItemData data = translatedStrings.FirstOrDefault((t) => t.Locale.Equals(locale, System.StringComparison.OrdinalIgnoreCase));

			if (data == null)
			{
				data = new TextItemData();
				data.Locale = locale;
				data.Text = value;
				translatedStrings.Add(data);
			}
			else
			{
				data.Text = value;
			}
		}
	}

	/// <summary>
	/// Appends without checking for an existing locale, so reading XML can add duplicates.
	/// </summary>
	private void AddString(string locale, string text)
	{
		translatedStrings.Add(new TextItemData() { Locale = locale, Text = text });
	}

	public XmlSchema GetSchema()
	{
		return null;
	}

	public void ReadXml(XmlReader reader)
	{
		// An empty element has no inner XML to parse. Reading past it keeps the outer reader
		// positioned correctly.
		bool isEmptyElement = reader.IsEmptyElement;

		if (isEmptyElement)
		{
			reader.Read();
			return;
		}

		// Wraps the inner XML in a single root because several sibling locale elements are not a
		// well-formed document on their own.
		string xml = string.Format("<data>{0}</data>", reader.ReadInnerXml());
		ReadXml(xml);
	}

	/// <summary>
	/// Each child element's local name becomes the locale and its inner text the value. For
	/// example, "&lt;data&gt;&lt;en&gt;Hi&lt;/en&gt;&lt;fr&gt;Salut&lt;/fr&gt;&lt;/data&gt;"
	/// appends en:"Hi" and fr:"Salut" after any existing entries.
	/// </summary>
	public void ReadXml(string xml)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xml);

		foreach (XmlElement stringNode in doc.DocumentElement.ChildNodes)
		{
			AddString(stringNode.LocalName, stringNode.InnerText);
		}
	}

	public void WriteXml(XmlWriter writer)
	{
		foreach (var ts in translatedStrings)
		{
			// The locale string is used as the element name, so it must be a valid XML name such
			// as "en-US".
			writer.WriteStartElement(ts.Locale);
			writer.WriteCData(ts.Text);
			writer.WriteEndElement();
		}
	}
}
