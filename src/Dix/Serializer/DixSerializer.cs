using TordeRio.Quatenex.Serializer;

namespace TordeRio.Dix.Serializer
{
    /// <summary>
    /// The Dix name of the XmlSerializer-based QuatenexSerializer.
    /// </summary>
    public class DixSerializer<T> : QuatenexSerializer<T>
    {
    }

    /// <summary>
    /// The Dix name of QuatenexSerializerBase.
    /// </summary>
    public class DixSerializerBase<T> : QuatenexSerializerBase<T> where T : class
    {
    }

    public class GenerateXmlSerializerAttribute : TordeRio.Quatenex.Serializer.GenerateXmlSerializerAttribute
    {
    }
}
