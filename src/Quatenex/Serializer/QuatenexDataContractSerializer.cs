using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Runtime.Serialization;

namespace TordeRio.Quatenex.Serializer
{
	#region QuatenexDataContractSerializer

	/// <summary> 
	/// The QuatenexDataContractSerializer class handles the serialization and deserialization of the QuatenexCAN classes as DataContract
	/// fragment. DataContract fragment are xml files with no *.xsd file. This is normally not allowed but
	/// DataContractSerializer is able to parse it.
	/// </summary>
	[ComVisible(false)]
	public class QuatenexDataContractSerializer<T>
	{
        /// <summary>
        /// Writes UTF-8 bytes straight to the stream; there is no declaration, so a reader must
        /// assume the encoding.
        /// </summary>
        public void ToXmlStream(T myObject, Stream stream)
        {
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Encoding = Encoding.UTF8;
            xmlWriterSettings.OmitXmlDeclaration = true;
            xmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;
            // Closing this writer may also close the underlying stream, depending on the
            // CloseOutput setting, which is left at its default here.
            XmlWriter xmlWriter = XmlWriter.Create(stream, xmlWriterSettings);
            DataContractSerializer ser = new DataContractSerializer(typeof(T));
            ser.WriteObject(xmlWriter, myObject);
            xmlWriter.Close();
        }

		/// <summary> 
		/// The methode ToXmlTextWriter serializes the thisobject into the TextWriter stream.
		/// </summary>
		/// <param name="myObject"></param>
		/// <param name="textWriter"></param>
		public void ToXmlTextWriter(T myObject, TextWriter textWriter)
		{
			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
			// No declaration is written, so ToXmlString output carries no encoding attribute even
			// though StringWriter reports UTF-16.
			xmlWriterSettings.OmitXmlDeclaration = true;
			xmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;
			XmlWriter xmlWriter = XmlWriter.Create(textWriter, xmlWriterSettings);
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
			// StreamWriter writes UTF-8 and overwrites an existing file; if serialization throws,
			// the file is left truncated and open.
			TextWriter textWriter = (TextWriter)new StreamWriter(path);
            ToXmlTextWriter(myObject, textWriter);
			textWriter.Close();
		}

        /// <summary>
        /// ToXmlNode and FromXmlNode only throw; the base classes forward to them.
        /// </summary>
        public void ToXmlNode(T myObject, XmlWriter writer)
        {
            throw new Exception("Not implemented");
        }

        public T FromXmlStream(Stream stream)
        {
            XmlReader xmlReader = XmlReader.Create(stream);
            DataContractSerializer ser = new DataContractSerializer(typeof(T));
            // ReadObject throws SerializationException when the root element does not match the
            // data contract of T.
            T returnobject = (T)ser.ReadObject(xmlReader, true);
            xmlReader.Close();
            return returnobject;
        }

		/// <summary> 
		/// The methode FromXmlTextReader deserializes the CAN thisobject given by the XML stream.
		/// </summary>
		/// <param name="textReader"></param>
		/// <returns></returns>
		public T FromXmlTextReader(TextReader textReader)
		{
			XmlReader xmlReader = XmlReader.Create(textReader);
			DataContractSerializer ser = new DataContractSerializer(typeof(T));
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
			TextReader textReader = (TextReader)new StreamReader(path);
			T returnobject = FromXmlTextReader(textReader);
			textReader.Close();
			return returnobject;
		}

        public T FromXmlNode(XmlReader reader)
        {
            throw new Exception("Not implemented");
        }

        /// <summary>
        /// This is a deep copy through a full serialize and parse round trip. Members without a
        /// data contract come back at their default values, and the cost grows with the size of the
        /// object.
        /// </summary>
        public T Clone(T myObject)
        {
            return FromXmlString(ToXmlString(myObject));
        }
    }
	#endregion
}
