/*
 * Wraps a single string that Unity serializes as a field and that XmlSerializer writes as a CDATA
 * section, so markup characters in the text stay literal. Implicit conversions let it stand in for
 * a plain string.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class CDataString : IXmlSerializable
{
	[SerializeField]
	private string value;

	public CDataString() : this(string.Empty) { }

	public CDataString(string value)
	{
		this.value = value;
	}

	public override string ToString()
	{
		return value;
	}

	public XmlSchema GetSchema()
	{
		return null;
	}

	public void ReadXml(XmlReader reader)
	{
		// Reads the element's text content, CDATA included, and consumes the element.
		value = reader.ReadElementString();
	}

	public void WriteXml(XmlWriter writer)
	{
		writer.WriteCData(value);
	}

	public static implicit operator CDataString(string value)
	{
		return new CDataString(value);
	}

	public static implicit operator string(CDataString cdata)
	{
		return cdata.value;
	}
}
