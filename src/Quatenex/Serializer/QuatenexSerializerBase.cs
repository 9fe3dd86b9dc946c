using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace TordeRio.Quatenex.Serializer
{
    /// <summary>
    /// XmlSerializer counterpart of QuatenexDataContractSerializerBase; T is expected to be the
    /// deriving type itself.
    /// </summary>
    [ComVisible(false)]
    public class QuatenexSerializerBase<T> where T : class
    {
        /// <summary>
        /// Shared, stateless instance per closed generic type.
        /// </summary>
        public static QuatenexSerializer<T> Serializer = new QuatenexSerializer<T>();

        /// <summary>
        /// Same behaviour as ToXmlTextWriter; the two names are kept side by side.
        /// </summary>
        public void ToXmlStream(TextWriter stream)
        {
            Serializer.ToXmlTextWriter(this as T, stream);
        }

        public void ToXmlTextWriter(TextWriter textWriter)
        {
            Serializer.ToXmlTextWriter(this as T, textWriter);
        }

        /// <summary> 
        /// This methode serializes the objekt to an XML stream.
        /// </summary>
        /// <returns>The serialized object as string.</returns>
        public string ToXmlString()
        {
            return Serializer.ToXmlString(this as T);
        }

        /// <summary> 
        /// This methode serializes the objekt to an XML file.
        /// </summary>
        /// <param name="path">The name of the xml file.</param>
        public void ToXmlFile(string path)
        {
            Serializer.ToXmlFile(this as T, path);
        }

        public void ToXmlNode(XmlWriter writer)
        {
            Serializer.ToXmlNode(this as T, writer);
        }

        /// <summary> 
        /// The static methode Deserialize reads the serialized objekt back to the memory.
        /// </summary>
        /// <param name="stream">The stream to restore ot abjetx.</param>
        /// <returns>The resulting object.</returns>
        public static T FromXmlStream(Stream stream)
        {
            // The stream is read but not closed; the caller keeps ownership of it.
            return Serializer.FromXmlStream(stream);
        }

        public static T FromXmlTextReader(TextReader textReader)
        {
            return Serializer.FromXmlTextReader(textReader);
        }

        /// <summary> 
        /// The static methode Deserialize reads the serialized objekt back to the memory.
        /// </summary>
        /// <param name="s">The string to restore to object.</param>
        /// <returns>The resulting object.</returns>
        public static T FromXmlString(string s)
        {
            return Serializer.FromXmlString(s);
        }

        /// <summary> 
        /// The methode Deserialize reads the serialized objekt back to the memory.
        /// </summary>
        /// <param name="path">The name of the xml file to restore the object.</param>
        /// <returns>The resulting object.</returns>
        public static T FromXmlFile(string path)
        {
            return Serializer.FromXmlFile(path);
        }

        /// <summary>
        /// This forwards to a method that always throws, so it never returns.
        /// </summary>
        public static T FromXmlNode(XmlReader reader)
        {
            return Serializer.FromXmlNode(reader);
        }

        /// <summary> 
        /// The methode Clone deeply copys the object.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public T Clone()
        {
            // Deep copy through an XmlSerializer round trip; only public serializable members are
            // carried over.
            return FromXmlString(ToXmlString());
        }
    }
}
