using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace TordeRio.Quatenex.Serializer
{
    /// <summary>
    /// Base class for types that serialize themselves; T is expected to be the deriving type
    /// itself.
    /// </summary>
    [ComVisible(false)]
    public class QuatenexDataContractSerializerBase<T> where T : class
    {
        /// <summary>
        /// There is one shared serializer per closed generic type. It holds no state, so sharing it
        /// between threads is harmless.
        /// </summary>
        public static QuatenexDataContractSerializer<T> Serializer = new QuatenexDataContractSerializer<T>();

        public void ToXmlStream(TextWriter stream)
        {
            // When the instance is not a T, "this as T" yields null, and serializing null writes a
            // nil element rather than the object.
            Serializer.ToXmlTextWriter(this as T, stream);
        }
        /// <summary> 
        /// This methode serializes the objekt to an XML stream.
        /// </summary>
        /// <returns>The serialized object as string.</returns>
        public string ToXmlString()
        {
            // The result is the same string as ToXmlString on QuatenexDataContractSerializer
            // called with this instance.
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
        public static T FromXmlStream(TextReader stream)
        {
            return Serializer.FromXmlTextReader(stream);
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
            // The copy contains only the data-contract members; other fields start at their
            // default values.
            return FromXmlString(ToXmlString());
        }
    }
}
