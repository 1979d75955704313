/*
 * A ScriptableObject holding one LocaleData, with a helper that builds an instance from an XML
 * stream.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class LocaleAsset : ScriptableObject
{
	[SerializeField]
	private LocaleData data;

	public LocaleData Data { get => data; set => data = value; }

	public static LocaleAsset Deserialize(Stream stream)
	{
		TextReader reader = new StreamReader(stream);
		// DTDs are ignored and no resolver is set, so external entities in the file are not
		// fetched.
		XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
		XmlSerializer serializer = new XmlSerializer(typeof(LocaleAsset));

		return serializer.Deserialize(xmlReader) as LocaleAsset;
	}
}
