using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;

namespace TordeRio.Quatenex.Serializer
{
    #region QuatenexSerializer

    /// <summary> 
    /// The QuatenexSerializer class handles the serialization and deserialization of the QuatenexAutos using XmlSerializer.
    /// </summary>
    [ComVisible(false)]
    public class QuatenexSerializer<T>
    {
        /// <summary>
        /// The empty prefix mapping stops XmlSerializer from adding the xsi and xsd namespace
        /// declarations to the root element.
        /// </summary>
        public void ToXmlStream(T myObject, Stream stream)
        {
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            // XmlSerializer creates a serialization assembly for typeof(T) the first time and
            // caches it, so repeated calls are cheaper.
            XmlSerializer xmlser = new XmlSerializer(typeof(T));
            // This writes an XML declaration, unlike the DataContract variants, and leaves the
            // stream open.
            xmlser.Serialize(stream, myObject, ns);
        }

        /// <summary> 
        /// The methode ToXmlTextWriter serializes the thisobject into the TextWriter stream.
        /// </summary>
        /// <param name="myObject"></param>
        /// <param name="textWriter"></param>
        public void ToXmlTextWriter(T myObject, TextWriter textWriter)
        {
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            XmlSerializer xmlser = new XmlSerializer(typeof(T));
            // With a StringWriter the declaration says utf-16, because XmlSerializer takes the
            // encoding from the writer.
            xmlser.Serialize(textWriter, myObject, ns);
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

        public void ToXmlNode(T myObject, XmlWriter writer)
        {
            throw new Exception("Not implemented");
        }

        public T FromXmlStream(Stream stream)
        {
            XmlSerializer xmlser = new XmlSerializer(typeof(T));
            // Throws InvalidOperationException on malformed XML or on a root element that does not
            // match T.
            return (T)xmlser.Deserialize(stream);
        }

        /// <summary> 
        /// The methode FromXmlTextReader deserializes the CAN thisobject given by the XML stream.
        /// </summary>
        /// <param name="textReader"></param>
        /// <returns></returns>
        public T FromXmlTextReader(TextReader textReader)
        {
            XmlSerializer xmlser = new XmlSerializer(typeof(T));
            // The text reader is not closed here; the caller keeps ownership of it.
            return (T)xmlser.Deserialize(textReader);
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
            // If Deserialize throws, the file handle stays open because no using or finally closes
            // it.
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
        /// Only public read/write members that XmlSerializer handles survive the copy, and T needs
        /// a public parameterless constructor.
        /// </summary>
        public T Clone(T myObject)
        {
            return FromXmlString(ToXmlString(myObject));
        }
    }
    #endregion

}
