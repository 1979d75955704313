/*
 * Reads and writes T as XML (from a string, a file path or a stream) or as BinaryFormatter data,
 * through public Load and Save entry points that forward to private overloads. XML output uses
 * indented CRLF settings that a callback may edit, and leaves out namespace declarations; string
 * output declares UTF-8. Binary reading goes through TypeBinder, which accepts only types
 * reachable from T.
 */
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Text;

public static class ObjectXMLSerializer<T> where T : class
{
	private static readonly Encoding Encoding = Encoding.UTF8;
	
	// 	--------------------------------------------------

	public sealed class CustomStringWriter : StringWriter
	{	
		public CustomStringWriter ()
		{	
		}
		
		/// <summary>
		/// StringWriter reports UTF-16 by default. XmlWriter takes the declared encoding from its
		/// writer, so this override makes the string's XML declaration say UTF-8.
		/// </summary>
		public override Encoding Encoding
		{			
			get { return ObjectXMLSerializer<T>.Encoding; }
		}
	}

	// Binary data may name any type; only T and the types its fields are made of are read.
	private sealed class TypeBinder : System.Runtime.Serialization.SerializationBinder
	{
		/// <summary>
		/// Holds the types admitted so far; it is filled once per binder, starting from typeof(T).
		/// </summary>
		private readonly System.Collections.Generic.HashSet<System.Type> types = new System.Collections.Generic.HashSet<System.Type> ();

		public TypeBinder ()
		{
			Admit (typeof (T));
		}

		private void Admit (System.Type type)
		{
			// Add returns false for a type already seen, which ends recursion on self-referencing
			// types. The null check covers object's base type and the element type of non-array
			// types.
			if (type == null || !types.Add (type))
				return;
			// Base types are walked because GetFields does not return private fields declared on a
			// base class.
			Admit (type.BaseType);
			Admit (type.GetElementType ());
			// Generic arguments are admitted too; for example, Foo is admitted from List<Foo>.
			foreach (System.Type argument in type.GetGenericArguments ())
				Admit (argument);
			foreach (System.Reflection.FieldInfo field in type.GetFields (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
				Admit (field.FieldType);
		}

		public override System.Type BindToType (string assemblyName, string typeName)
		{
			foreach (System.Type type in types)
				if (type.FullName == typeName && type.Assembly.FullName == assemblyName)
					return type;
			throw new System.Runtime.Serialization.SerializationException ("Unexpected type in binary data: " + typeName);
		}
	}
		
	// 	--------------------------------------------------

	private static T LoadFromStringFormat (string xml)
	{
		return LoadFromStringFormat (xml, null);
	}
	
	private static T LoadFromStringFormat (string xml, XmlReaderSettings settings)
	{		
		T loadedObject		= default(T);
		XmlSerializer serializer	= new XmlSerializer (typeof (T));		
		
		using (StringReader sr = new StringReader (xml))
		using (XmlReader xr = settings != null
		                      ? XmlReader.Create (sr, settings)
		                      : XmlReader.Create (sr))
		{
			loadedObject = serializer.Deserialize (xr) as T;
		}		
		
		return loadedObject;
	}
	
	private static T LoadFromDocumentFormat (string path)
	{
		return LoadFromDocumentFormat (path, null);
	}
	
	private static T LoadFromDocumentFormat (string path, XmlReaderSettings settings)
	{				
		// Null settings fall back to XmlReader's defaults.
		return LoadFromDocumentFormat (settings != null
		                               ? XmlReader.Create (path, settings)
		                               : XmlReader.Create (path));
	}
	
	private static T LoadFromDocumentFormat (Stream stream)
	{
		return LoadFromDocumentFormat (stream, null);
	}

	private static T LoadFromDocumentFormat (Stream stream, XmlReaderSettings settings)
	{				
		return LoadFromDocumentFormat (settings != null
		                               ? XmlReader.Create (stream, settings)
		                               : XmlReader.Create (stream));
	}

	private static T LoadFromDocumentFormat (XmlReader reader)
	{
		T loadedObject			= default(T);
		XmlSerializer serializer	= new XmlSerializer (typeof (T));	
						
		// Disposing the reader closes a file it opened from a path; with default settings, a
		// stream passed in by the caller is left open.
		using (reader)
		{
			loadedObject = serializer.Deserialize (reader) as T;
		}				
		
		return loadedObject;
	}
	
	private static T LoadFromBinaryFormat (string path)
	{
		// FileMode.Open throws if the file does not exist; the stream is disposed by the overload
		// below.
		return LoadFromBinaryFormat (new FileStream (path, FileMode.Open));
	}
	
	private static T LoadFromBinaryFormat (Stream fileStream)
	{
		T loadedObject = default(T);
		System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter
			= new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter ();
		formatter.Binder = new TypeBinder ();
		
		// The stream is disposed here, including one a caller passed to LoadBinary(Stream).
		using (fileStream)
		{
			loadedObject = formatter.Deserialize (fileStream) as T;
		}
		
		return loadedObject;
	}
	
	// 	--------------------------------------------------

	private static void SaveToStringFormat (T serializableObject, out string result)
	{
		SaveToStringFormat (serializableObject, out result, null);
	}
		
	private static void SaveToStringFormat (T serializableObject, out string result, System.Action<XmlWriterSettings> callback)
	{
		using (CustomStringWriter writer = new CustomStringWriter ())
		{
			XmlWriterSettings settings = CreateDefaultSettings ();
			
			// The callback edits the defaults before they are used, for example to turn
			// indentation off.
			if (callback != null)
				callback (settings);
			
			XmlSerializer serializer	= new XmlSerializer (typeof (T));
			
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();				
			// An empty prefix and namespace keep the serializer from adding its default xsi and
			// xsd declarations.
			ns.Add (string.Empty, string.Empty);				
			
			using(XmlWriter xmlWriter = XmlWriter.Create (writer, settings))
			{
				serializer.Serialize (xmlWriter, serializableObject, ns);
			}
			
			// Read after the XmlWriter is disposed, so all output has been flushed into the
			// string.
			result = writer.ToString ();
		}
	}	

	private static void SaveToDocumentFormat (T serializableObject, string path)
	{
		SaveToDocumentFormat (serializableObject, path, null);
	}
	
	private static void SaveToDocumentFormat (T serializableObject, string path, System.Action<XmlWriterSettings> callback)
	{
		// The file is written through an XmlTextWriter using UTF-8, which the overload below wraps
		// in a second XmlWriter built from the settings.
		SaveToDocumentFormat (serializableObject, new XmlTextWriter (path, Encoding), callback);
	}
	
	private static void SaveToDocumentFormat (T serializableObject, Stream stream)
	{
		SaveToDocumentFormat (serializableObject, stream, null);
	}

	private static void SaveToDocumentFormat (T serializableObject, Stream stream, System.Action<XmlWriterSettings> callback)
	{
		SaveToDocumentFormat (serializableObject, XmlWriter.Create (stream), callback);
	}
	
	private static void SaveToDocumentFormat (T serializableObject, XmlWriter writer, System.Action<XmlWriterSettings> callback)
	{
		// The passed writer is disposed after serializing. For the stream overload, that writer
		// was created with default settings, so the caller's stream stays open.
		using (writer)
		{
			XmlWriterSettings settings = CreateDefaultSettings ();
			
			if (callback != null)
				callback (settings);
			
			XmlSerializer serializer	= new XmlSerializer (typeof (T));
			
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();				
			ns.Add (string.Empty, string.Empty);
			
			using(XmlWriter xmlWriter = XmlWriter.Create (writer, settings))
			{
				serializer.Serialize (xmlWriter, serializableObject, ns);
			}
		}
		
	}

	private static void SaveToBinaryFormat (T serializableObject, string path)
	{
		// FileMode.Create replaces an existing file; this overload owns the stream and closes it.
		using (Stream fileStream = new FileStream (path, FileMode.Create))
		{
			SaveToBinaryFormat (serializableObject, fileStream);
		}
	}
	
	private static void SaveToBinaryFormat (T serializableObject, Stream fileStream)
	{
		System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter
			= new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter ();
		
		// Unlike LoadBinary(Stream), this leaves the stream open for the caller.
		formatter.Serialize (fileStream, serializableObject);
	}
	
	// 	--------------------------------------------------

	public static T LoadString (string xml)
	{
		return LoadFromStringFormat (xml);
	}
	
	public static T LoadString (string xml, XmlReaderSettings settings)
	{
		return LoadFromStringFormat (xml, settings);
	}

	public static T Load (string path)
	{
		return LoadFromDocumentFormat (path);
	}
	
	public static T Load (Stream stream)
	{
		return LoadFromDocumentFormat (stream);
	}
	
	public static T Load (string path, XmlReaderSettings settings)
	{
		return LoadFromDocumentFormat (path, settings);
	}
	
	public static T Load (Stream stream, XmlReaderSettings settings)
	{
		return LoadFromDocumentFormat (stream, settings);
	}
	
	public static T LoadBinary(string path)
	{
		return LoadFromBinaryFormat(path);
	}

	public static T LoadBinary(Stream stream)
	{
		return LoadFromBinaryFormat(stream);
	}
	
	// 	--------------------------------------------------

	public static void Save (T serializedObject, string path)
	{
		SaveToDocumentFormat (serializedObject, path);
	}

	public static void Save (T serializedObject, string path, System.Action<XmlWriterSettings> callback)
	{
		SaveToDocumentFormat (serializedObject, path, callback);
	}

	public static void Save (T serializedObject, Stream stream)
	{
		SaveToDocumentFormat (serializedObject, stream);
	}

	public static void Save (T serializedObject, Stream stream, System.Action<XmlWriterSettings> callback)
	{
		SaveToDocumentFormat (serializedObject, stream, callback);
	}
	
	public static void SaveString (T serializedObject, out string result)
	{
		SaveToStringFormat (serializedObject, out result);
	}

	public static void SaveString (T serializedObject, out string result, System.Action<XmlWriterSettings> callback)
	{
		SaveToStringFormat (serializedObject, out result, callback);
	}

	public static void SaveBinary(T serializedObject, string path)
	{
		SaveToBinaryFormat(serializedObject, path);
	}
	
	public static void SaveBinary(T serializedObject, Stream stream)
	{
		SaveToBinaryFormat(serializedObject, stream);
	}
	
	private static XmlWriterSettings CreateDefaultSettings ()
	{
		// NewLineHandling.Replace also converts line breaks inside text content to the CRLF
		// NewLineChars.
		return new XmlWriterSettings() {
			Indent				= true,
			IndentChars			= "  ",
			NewLineChars		= "\r\n",
			NewLineHandling		= NewLineHandling.Replace
		};
	}
}
