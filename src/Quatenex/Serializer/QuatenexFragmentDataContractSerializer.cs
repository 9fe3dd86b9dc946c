using System.Runtime.InteropServices;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Runtime.Serialization;

namespace TordeRio.Quatenex.Serializer
{
	#region QuatenexFragmentDataContractSerializer

	/// <summary> 
	/// The QuatenexDataContractSerializer class handles the serialization and deserialization of the QuatenexCAN classes as DataContract
	/// fragment. DataContract fragment are xml files with no *.xsd file. This is normally not allowed but
	/// DataContractSerializer is able to parse it.
	/// </summary>
	[ComVisible(false)]
	public class QuatenexFragmentDataContractSerializer<T>
	{
		/// <summary> 
		/// The methode ToXmlTextWriter serializes the thisobject into the TextWriter stream.
		/// </summary>
		/// <param name="myObject"></param>
		/// <param name="textWriter"></param>
		public void ToXmlTextWriter(T myObject, TextWriter textWriter)
		{
			// The namespace table asks for no xmlns prefixes, but nothing later in this method
			// reads it; DataContractSerializer writes its own namespace declarations.
			XmlSerializerNamespaces xmlSerializerNamespaces = new XmlSerializerNamespaces();
			xmlSerializerNamespaces.Add("", "");
			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
			xmlWriterSettings.OmitXmlDeclaration = true;
			// Fragment conformance together with no declaration lets the output be embedded inside
			// another document or appended to a stream.
			xmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;
			// QuatenexDataContractXmlWriter wraps the text writer in place of XmlWriter.Create;
			// closing it here also flushes the pending output into textWriter.
			QuatenexDataContractXmlWriter xmlWriter = new QuatenexDataContractXmlWriter(textWriter, xmlWriterSettings);
			DataContractSerializer ser = new DataContractSerializer(typeof(T));
			ser.WriteObject(xmlWriter, myObject);
			xmlWriter.Close();
		}

		/// <summary> 
		/// The methode ToXmlString serializes the thisobject into a string.
		/// </summary>
		/// <param name="myObject"></param>
		/// <returns></returns>
		public string ToXmlString(T myObject)
		{
			StringWriter stringWriter = new StringWriter();
			ToXmlTextWriter(myObject, stringWriter);
			string returnValue = stringWriter.ToString();
			stringWriter.Close();
			return returnValue;
		}

		/// <summary> 
		/// The methode SaveToXmlFile serializes the thisobject into the XML file 'path'.
		/// </summary>
		/// <param name="myObject"></param>
		/// <param name="path"></param>
		public void ToXmlFile(T myObject, string path)
		{
			TextWriter textWriter = (TextWriter)new StreamWriter(path);
            ToXmlTextWriter(myObject, textWriter);
			textWriter.Close();
		}

		/// <summary> 
		/// The methode ToXmlTextReader deserializes the CAN thisobject given by the XML stream.
		/// </summary>
		/// <param name="textReader"></param>
		/// <returns></returns>
		public T FromXmlTextReader(TextReader textReader)
		{
			XmlReader xmlReader = XmlReader.Create(textReader);
			DataContractSerializer ser = new DataContractSerializer(typeof(T));
			// The true argument makes ReadObject check that the root element name matches the data
			// contract of T and throw otherwise.
			T returnobject = (T)ser.ReadObject(xmlReader, true);
			xmlReader.Close();
			return returnobject;
		}

		/// <summary> 
		/// The methode FromXmlString deserializes the CAN thisobject given as string.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public T FromXmlString(string s)
		{
			StringReader stringReader = new StringReader(s);
			T returnobject = FromXmlTextReader(stringReader);
			stringReader.Close();
			return returnobject;
		}

		/// <summary> 
		/// The methode FromXmlFile deserializes the CAN thisobject given in the XML file 'path'.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public T FromXmlFile(string path)
		{
			// If deserialization throws, the reader is not closed and the file stays open until
			// finalization.
			TextReader textReader = (TextReader)new StreamReader(path);
			T returnobject = FromXmlTextReader(textReader);
			textReader.Close();
			return returnobject;
		}
    }
	#endregion
}
